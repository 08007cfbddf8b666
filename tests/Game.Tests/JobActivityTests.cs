using Xunit;

// The activity-centre jobs as a user runs them: lucky chests and gift codes (see GameSession).
public class JobActivityTests
{
	[Fact]
	public void LuckyChestOpensForDiamondsAndAGiftCodeGivesItsReward()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click activitybtn");
			at = s.WaitFor("UIActivityView(Clone)", at);
			at = s.WaitFor("lblcomponetdeblockingtype \"点击解锁\"", at);
			s.Type("click componetActiveBtn");
			// chest_cost row 1: 3599 s to unlock; params row 9: 5 diamonds per started ten minutes.
			at = s.WaitFor("lblcomponetgem \"30立刻开启\"", at);
			s.Type("click componentgemBtn");
			at = s.WaitFor("UIBattleRewardView(Clone)", at);
			s.WaitFor("Lb_Diamond \"20\"", at);
			PlayerRecord p = s.server.Account("demo");
			Assert.Equal(20, p.diamond);
			Assert.Equal(1u, p.Materials().cnt);
			Assert.Equal(0, p.ChestInfo().componentChest.isactive);

			s.Type("click giftsexchangeBtn");
			at = s.WaitFor("exchangeCodeInput", at);
			s.Type("type exchangeCodeInput BUMPER2017");
			s.Type("click exchangeBtn");
			// The code's reward: 1000 gold and 20 diamonds.
			s.WaitFor("Lb_Gold \"2000\"", at);
			s.WaitFor("Lb_Diamond \"40\"", at);
			s.Type("click exchangeBtn");
			s.WaitFor("兑换码无效或已使用。", at);
		}
	}

	// A component chest whose unlocking ends while the lucky-box page is open: when its time is over
	// the page asks the server again and shows the chest ready to open free, no longer its diamond price.
	[Fact]
	public void LuckyChestWhoseTimeRunsOutOnThePageShowsItReady()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.server.Account("demo").componentChestOpenAt = System.DateTime.UtcNow.AddSeconds(15);
			s.Type("click activitybtn");
			// Under ten minutes left (the page opens well within the 15 s): one unit of params row 9, 5 diamonds.
			at = s.WaitFor("lblcomponetgem \"5立刻开启\"", at);
			s.WaitFor("componetfreeBtn [button]", at);
		}
	}

	// Every tab shows its page with the activity table's title; the real-money pages show their
	// unpaid state (nothing charged: the recharge / buy buttons).
	[Fact]
	public void EveryTabOfTheActivityCentreShowsItsPage()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click activitybtn");
			at = s.WaitFor("lblActivityName \"幸运宝箱\"", at);
			string[] tabs = {
				"growupgoodBtn", "成长好礼", "等级达到5级",
				"firstrechargeBtn", "首充", "lblmultiples[5] \"6480钻石\"",
				"paintredeggshellBtn", "砸彩蛋", "lblchargeEggNum \"0\"",
				"unitaryrechargeBtn", "任性礼包", "IwantrechargeBtn [button]|charge6yuan sprite=charge6yuan",
				"growthfundBtn", "成长基金", "gotobuyBtn [button]",
				"unitarygiftsBtn", "一元礼包", "IwantrechargeBtn [button]",
				"totalrechargeBtn", "累计充值", "lblSlider \"0/50\"",
				"dailyfirstrechargeBtn", "每日首充", "IwantrechargeBtn [button]",
				"doubleGoldContestBtn", "双倍金币", "gotoBtn [button]",
				"shopDiscountBtn", "商店折扣", "gotofashionBtn [button]",
				"LimitExchangeBtn", "限时兑换", "gotoBtn [button]",
				"FrenziedBattleBtn", "疯狂对战", "gotoBtn [button]",
				"giftsexchangeBtn", "礼包兑换", "exchangeCodeInput",
				"luckyboxBtn", "幸运宝箱", "lblcomponetdeblockingtype",
			};
			for (int i = 0; i < tabs.Length; i += 3) {
				s.Type("click " + tabs[i]);
				at = s.WaitFor("lblActivityName \"" + tabs[i + 1] + "\"", at);
				foreach (string line in tabs[i + 2].Split('|')) s.WaitFor(line, at);
			}
		}
	}

	// grow row 5 (1,0,500;2,0,10) is due at level 10 and taken once; row 15 stays locked.
	[Fact]
	public void GrowthGiftGivesTheLevelsRewardOnce()
	{
		using (GameSession s = new GameSession()) {
			PlayerRecord p = s.server.Account("demo");
			p.level = 10;
			int at = s.LoginToMainMenu();
			s.Type("click activitybtn");
			at = s.WaitFor("lblActivityName \"幸运宝箱\"", at);
			s.Type("click growupgoodBtn");
			at = s.WaitFor("info \"等级达到15级\"", at);
			s.WaitFor("noagree", at);
			s.Type("click agreebtn");
			at = s.WaitFor("UIBattleRewardView(Clone)", at);
			s.WaitFor("Lb_Gold \"1500\"", at);
			s.WaitFor("Lb_Diamond \"60\"", at);
			s.WaitFor("已领取", at);
			Assert.Equal(1, p.levelRewardState);
		}
	}

	// An egg (from a charge) smashed gives one recharge_egg row; with none left the page says so.
	[Fact]
	public void SmashingAPaintedEggGivesAPrizeOfItsTable()
	{
		using (GameSession s = new GameSession()) {
			PlayerRecord p = s.server.Account("demo");
			p.chargeEggNum = 1;
			int at = s.LoginToMainMenu();
			s.Type("click activitybtn");
			at = s.WaitFor("lblActivityName \"幸运宝箱\"", at);
			s.Type("click paintredeggshellBtn");
			at = s.WaitFor("lblchargeEggNum \"1\"", at);
			s.Type("click clickuieffect");
			at = s.WaitFor("lblchargeEggNum \"0\"", at);
			s.WaitFor("UIBattleRewardView(Clone)", at);
			Assert.Equal(0, p.chargeEggNum);
			int got;
			p.materials.TryGetValue(101, out got);
			Assert.True(p.gold == 1200 || p.diamond == 60 || got == 1);
			s.Type("click clickuieffect");
			s.WaitFor("砸蛋次数已用完", at);
		}
	}
}

// "I want to be strong" as a user runs it: its rows open the week card and the material shop's lucky wheel.
public class JobWantstrongTests
{
	[Fact]
	public void WantstrongOpensTheWeekCardWhichIsBoughtWithDiamonds()
	{
		using (GameSession s = new GameSession()) {
			s.server.Account("demo").diamond = 100;
			int at = s.LoginToMainMenu();
			s.Type("click wantstrongbtn");
			at = s.WaitFor("lbl_title \"我要升级\"", at);
			at = s.WaitFor("lb_title \"每日任务\"", at);
			s.Type("click UIWantstrong(Clone)/wantstrongbtn");
			at = s.WaitFor("lb_title \"周卡\"", at);
			s.Type("click gotoBtn");
			at = s.WaitFor("GemActiviteBtn [button]", at);
			s.Type("click GemActiviteBtn");
			at = s.WaitFor("Btn_Surebuy [button]", at);
			s.Type("click Btn_Surebuy");
			// The week card costs 60 diamonds (s2c_week_card.needgem) and runs 7 days.
			s.WaitFor("Lb_Diamond \"40\"", at);
			s.WaitFor("ReceiveBtn [button]", at);
			Assert.Equal(7, s.server.Account("demo").weekCardState);
		}
	}

	[Fact]
	public void WantstrongOpensTheMaterialShopWhoseLuckyWheelDrawsAPrize()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click wantstrongbtn");
			at = s.WaitFor("lb_title \"每日任务\"", at);
			s.Type("click UIWantstrong(Clone)/goldbtn");
			at = s.WaitFor("lb_title \"幸运转盘\"", at);
			s.Type("click gotoBtn");
			at = s.WaitFor("UIMaterialShopView(Clone)", at);
			s.Type("click Btn_Lucky");
			at = s.WaitFor("lb_free \"免费抽奖\"", at);
			s.Type("click Btn_startluck");
			// After the wheel's spin the prize shows in the reward window; then the next draw is paid.
			at = s.WaitFor("UIBattleRewardView(Clone)", at);
			at = s.WaitFor("Btn_luckexit [button]", at);
			PlayerRecord p = s.server.Account("demo");
			Assert.True(p.gold == 1500 || p.materials.ContainsKey(101));
			s.Type("click Btn_luckexit");
			s.WaitFor("lb_num \"1000\"", at);

			s.Type("click Btn_Component");
			at = s.WaitFor("title_lb \"组件商城\"", at);
			// refresh_cost row 1: 20 diamonds.
			at = s.WaitFor("ls_refreshprice \"20\"", at);
			s.Type("click Btn_Refresh");
			s.WaitFor("Lb_Diamond \"30\"", at);
			at = s.WaitFor("MaterialShopItemList[5]", at);
			Assert.Equal(1, p.materialRefreshNum);

			// The material tab's rows are the material table's type 0; row 201 costs 20 gold.
			s.Type("click Btn_Material");
			at = s.WaitFor("lblname \"初级升级材料\"", at);
			s.Type("click MaterialShopItemList[0]");
			at = s.WaitFor("Btn_Surebuy [button]", at);
			s.Type("click Btn_Surebuy");
			s.WaitFor("lblcurrentcount \"1\"", at);
			Assert.Equal(1, p.materials[201]);
		}
	}
}
