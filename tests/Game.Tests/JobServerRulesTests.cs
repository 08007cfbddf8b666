using Xunit;

// Paths where the client's own rules run on what the server stand-in keeps (see GameSession).
public class JobServerRulesTests
{
	[Fact]
	public void AnotherPasswordThanTheAccountsIsRefusedWithMessage1()
	{
		using (GameSession s = new GameSession()) {
			int at = s.WaitFor("Accountnumber input=\"\"");
			s.Type("type Accountnumber demo");
			s.Type("type Password wrong");
			s.Type("click LoginBtn");
			at = s.WaitFor("账号验证失败，请重新登录。", at);
			s.Type("click UIMessageOKbtn");
			s.Type("type Password secret");
			s.Type("click LoginBtn");
			s.WaitFor("UIMainMenuView(Clone)", at);
		}
	}

	[Fact]
	public void ALockedChestOpenedNowCostsAllItsTime()
	{
		using (GameSession s = new GameSession()) {
			s.server.Account("demo").diamond = 100;
			int at = s.LoginToMainMenu();
			s.Type("click activitybtn");
			at = s.WaitFor("lblcomponetdeblockingtype \"点击解锁\"", at);
			s.Type("click componetActiveBtn");
			// The fitting chest stays locked: chest_cost row 6 takes 7199 s; params row 9: 5 diamonds per started ten minutes.
			at = s.WaitFor("lblfashiongem \"60立刻开启\"", at);
			s.Type("click fashiongemBtn");
			s.WaitFor("Lb_Diamond \"40\"", at);
			Assert.Equal(40, s.server.Account("demo").diamond);
		}
	}
}
