using Xunit;

// The garage jobs as a user runs them: car shop, my cars, car and skill level-up, car exchange,
// parts shop (see GameSession). Prices and costs are those of the tables carshop, carlevel, skill,
// carconvert and fitting.
public class JobGarageTests
{
	[Fact]
	public void CarShopBuysACarWithGoldAndShowsTheNewCar()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click carparkbton");
			at = s.WaitFor("UICarsShopView(Clone)", at);
			s.Type("click rightArrowbtn");
			at = s.WaitFor("lblcurrency \"800\"", at);
			s.Type("click purchasebtn");
			at = s.WaitFor("Btn_Surebuy [button]", at);
			s.Type("click Btn_Surebuy");
			// Each screen print holds the whole tree: the bar's gold comes before the new window in it.
			s.WaitFor("lblName \"闪电车\"", s.WaitFor("UICarShowView(Clone)", at));
			s.WaitFor("Lb_Gold \"200\"", at);
			Assert.Equal(200, s.server.Account("demo").gold);
			Assert.NotNull(s.server.Account("demo").FindCar(1002));
		}
	}

	[Fact]
	public void GarageChoosesTheBattleCar()
	{
		using (GameSession s = new GameSession()) {
			s.server.Account("demo").AddCar(1002, 1);
			int at = s.LoginToMainMenu();
			s.Type("click myCarbtn");
			at = s.WaitFor("UIMyPersonalCarView(Clone)", at);
			at = s.WaitFor("iconcar sprite=car_1002_item", at);
			s.Type("click ItemGrid/MyCarItem(Clone)");
			at = s.WaitFor("lblName \"闪电车\"", at);
			s.Type("click punchingbtn");
			// The battle car comes first and is marked.
			s.WaitFor("iconcar sprite=car_1002_item\n              lblLevel \"1\"\n              alreadypunching \"出战中\"", at);
			Assert.Equal(1002, s.server.Account("demo").carid);
		}
	}

	[Fact]
	public void CarLevelUpSpendsTheMaterialsAndGoldOfCarlevel()
	{
		using (GameSession s = new GameSession()) {
			s.server.Account("demo").materials[201] = 2;
			s.server.Account("demo").materials[202] = 1;
			int at = s.LoginToMainMenu();
			s.Type("click myCarbtn");
			at = s.WaitFor("UIMyPersonalCarView(Clone)", at);
			s.Type("click carupgradebtn");
			at = s.WaitFor("_lblCardCount_1 \"2/2\"", at);
			s.Type("click _btnOK");
			// carlevel 2: 2 x 201, 1 x 202, 100 gold; level 2 of car_hp is 1100.
			s.WaitFor("_lblCurBlood \"1100\"", s.WaitFor("_lblCurLevel \"2\"", at));
			s.WaitFor("Lb_Gold \"900\"", at);
			Assert.Equal(2, s.server.Account("demo").FindCar(1001).level);
			Assert.Equal(0, s.server.Account("demo").materials[201]);
		}
	}

	[Fact]
	public void SkillLevelUpTurnsTheSkillIntoItsNextLevel()
	{
		using (GameSession s = new GameSession()) {
			PlayerRecord p = s.server.Account("demo");
			p.AddCar(1002, 1);
			p.carid = 1002;
			p.materials[201] = 1;
			p.materials[202] = 1;
			int at = s.LoginToMainMenu();
			s.Type("click myCarbtn");
			at = s.WaitFor("lblSkillName1 \"冲锋\"", at);
			s.Type("click skillstrengthenbtn");
			at = s.WaitFor("_lblCostGold \"150\"", at);
			s.Type("click _btnOK");
			// skill 2001 -> 2002: 1 x 201, 1 x 202, 150 gold.
			s.WaitFor("_lblCurSkillContent \"向前冲锋撞击，威力更大。\"", at);
			s.WaitFor("Lb_Gold \"850\"", at);
			Assert.Equal(2002, p.FindCar(1002).skill1Level);
		}
	}

	[Fact]
	public void CarExchangeAssemblesACarFromPartsThenSellsASet()
	{
		using (GameSession s = new GameSession()) {
			PlayerRecord p = s.server.Account("demo");
			for (int id = 101; id <= 106; id++) p.materials[id] = 2;
			int at = s.LoginToMainMenu();
			s.Type("click carparkbton");
			at = s.WaitFor("UICarsShopView(Clone)", at);
			s.Type("click rightArrowbtn");
			at = s.WaitFor("lblcurrency \"800\"", at);
			s.Type("click assemblebtn");
			at = s.WaitFor("lblexccurrency \"200\"", at);
			s.Type("click exchangebtn");
			at = s.WaitFor("confirmbtn [button]", at);
			s.Type("click confirmbtn");
			// carconvert 1002: one of each part and 200 gold.
			s.WaitFor("Lb_Gold \"800\"", at);
			at = s.WaitFor("lblsellcurrency \"150\"", s.WaitFor("UICarShowView(Clone)", at));
			Assert.NotNull(p.FindCar(1002));
			s.Type("click selloutbtn");
			at = s.WaitFor("confirmbtn [button]", at);
			s.Type("click confirmbtn");
			s.WaitFor("出售成功。", at);
			s.WaitFor("Lb_Gold \"950\"", at);
			Assert.Equal(0, p.materials[101]);
		}
	}

	[Fact]
	public void PartsShopBuysEquipsAndUnequipsAFitting()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click partsshopbtn");
			at = s.WaitFor("lb_itemname \"红气球\"", at);
			s.Type("click item0/nome/Btn_buy");
			at = s.WaitFor("Btn_Surebuy [button]", at);
			s.Type("click Btn_Surebuy");
			// fitting 3001: 300 gold.
			s.WaitFor("Btn_unbuy [button]", at);
			at = s.WaitFor("Lb_Gold \"700\"", at);
			s.Type("click Btn_meCatpark");
			at = s.WaitFor("Btn_unequipment [button]", at);
			s.Type("click item0/me/Btn_unequipment");
			at = s.WaitFor("sp_Balloonmaskicon sprite=fitting_3001", at);
			at = s.WaitFor("Btn_Unload [button]", at);
			Assert.Equal(1001, s.server.Account("demo").fittingsOwned[0].carid);
			// The row takes no click within a second (game time) of its last one (PartsShopItem).
			s.Type("wait 40");
			s.Type("click item0/me/Btn_Unload");
			// The record changes before the reply that turns the button back.
			s.WaitFor("Btn_unequipment [button]", at);
			Assert.Equal(0, s.server.Account("demo").fittingsOwned[0].carid);
		}
	}
}
