using Xunit;

// The shop jobs as a user runs them: gold shop, first-charge gift, week card (see GameSession).
public class JobShopsTests
{
	[Fact]
	public void GoldShopBuysGoldWithDiamondsAndLeavesRealMoneyUnpaid()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click Btn_AddGold");
			at = s.WaitFor("Lb_needNum \"10\"", at);
			s.Type("click GoldShopItemList[0]/Btn_Buy");
			at = s.WaitFor("Btn_Surebuy [button]", at);
			s.Type("click Btn_Surebuy");
			// shop_convert_ios row 1: 10 diamonds for 1000 gold.
			s.WaitFor("Lb_Gold \"2000\"", at);
			at = s.WaitFor("Lb_Diamond \"40\"", at);
			Assert.Equal(2000, s.server.Account("demo").gold);

			s.Type("click Btn_right");
			at = s.WaitFor("Lb_giveNum \"赠60\"", at);
			s.Type("click DiamondShopItemList[0]/Btn_Buy");
			at = s.WaitFor("Btn_Surebuy [button]", at);
			s.Type("click Btn_Surebuy");
			// The order is made (a trade); the payment never completes, so no diamonds come.
			Assert.True(GameSession.Until(() => s.server.Account("demo").trades == 1));
			Assert.Equal(40, s.server.Account("demo").diamond);
		}
	}

	[Fact]
	public void FirstChargeGiftShowsItsRewardsAndOpensTheGoldShop()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click shouchongbtn");
			at = s.WaitFor("UIFirstChargeView(Clone)", at);
			s.WaitFor("Num \"x5000\"", at);
			s.Type("click promptlygobtn");
			s.WaitFor("UIGoldShopView(Clone)", at);
		}
	}

	[Fact]
	public void WeekCardGivesTodaysRewardOnce()
	{
		using (GameSession s = new GameSession()) {
			s.server.Account("demo").weekCardState = 7;
			int at = s.LoginToMainMenu();
			s.Type("click weekCardbtn");
			at = s.WaitFor("lblday \"(7天)\"", at);
			s.Type("click ReceiveBtn");
			// weeklycard day 1: 500 gold and 10 diamonds.
			s.WaitFor("Lb_Gold \"1500\"", at);
			s.WaitFor("Lb_Diamond \"60\"", at);
			s.Type("click weekCardbtn");
			s.WaitFor("AreadyReceiveBtn [button]", at);
		}
	}
}
