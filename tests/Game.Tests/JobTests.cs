using Xunit;

// The start and the login, as a user runs them (see GameSession).
public class JobTests
{
	[Fact]
	public void StartShowsTheLogoThenTheLoginWindow()
	{
		using (GameSession s = new GameSession()) {
			int logo = s.WaitFor("logotexture texture=logo");
			int login = s.WaitFor("UILoginUI(Clone)", logo);
			s.WaitFor("Accountnumber input=\"\"", login);
			s.WaitFor("Password input=\"\"", login);
			s.WaitFor("LoginBtn [button]", login);
			s.WaitFor("Btn_Loginnoacc [button]", login);
		}
	}

	[Fact]
	public void LoginWithAnAccountReachesTheMainMenuWithTheServersValues()
	{
		using (GameSession s = new GameSession()) {
			int at = s.WaitFor("Accountnumber input=\"\"");
			// An empty account field: the check shows its message and nothing is sent.
			s.Type("click LoginBtn");
			at = s.WaitFor("请输入账号和密码。", at);

			at = s.LoginToMainMenu();
			s.WaitFor("lblplayername \"demo\"", at);
			s.WaitFor("Lb_Gold \"1000\"", at);
			s.WaitFor("Lb_Diamond \"50\"", at);
		}
	}
}
