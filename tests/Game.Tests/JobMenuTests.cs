using System;
using Xunit;

// The main-menu jobs as a user runs them (see GameSession): forced update, notices, sign-ins,
// online rewards, achievements and tasks, settings, level-up and rank popups, announcements.
// GM lines typed into the main menu's console (cmdinput, cmdokbtn) make the server change the record.
public class JobMenuTests
{
	static void Gm(GameSession s, string cmd)
	{
		s.Type("type cmdinput " + cmd);
		s.Type("click cmdokbtn");
	}

	[Fact]
	public void AHigherServerVersionForcesTheUpdateAndCancelQuits()
	{
		using (GameSession s = new GameSession()) {
			s.server.ForceUpdateVersion = CommonDefines.ClientVersion + 10;
			int at = s.LoginToMainMenu();
			at = s.WaitFor("游戏版本太低，请下载最新版本！", at);
			s.Type("click UIMessageOKbtn");
			at = s.WaitFor("是否下载最新版本", at);
			s.Type("click UIMessageCancelbtn");
			Assert.True(s.Exits());
		}
	}

	[Fact]
	public void AcceptingTheUpdateShowsTheDownload()
	{
		using (GameSession s = new GameSession()) {
			s.server.ForceUpdateVersion = CommonDefines.ClientVersion + 10;
			int at = s.LoginToMainMenu();
			at = s.WaitFor("游戏版本太低", at);
			s.Type("click UIMessageOKbtn");
			at = s.WaitFor("是否下载最新版本", at);
			s.Type("click UIMessageOKbtn");
			at = s.WaitFor("UIForceUpdate(Clone)", at);
			s.WaitFor("M/12.5M\"", at);
		}
	}

	// Closed, the notice gives its place to the sign-in window.
	[Fact]
	public void TheLoginNoticeShowsAndCloses()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			at = s.WaitFor("UINoticeView(Clone)", at);
			s.WaitFor("lb_NoTiceName \"欢迎\"", at);
			s.WaitFor("lb_content \"欢迎来到碰碰车大作战！", at);
			// Closing a notice pages to the next (notice.txt); after the last, the sign-in window stands in its place.
			s.Type("click Btn_Close");
			at = s.WaitFor("lb_NoTiceName \"新车上线\"", at);
			s.Type("click Btn_Close");
			at = s.WaitFor("lb_NoTiceName \"活动预告\"", at);
			s.Type("click Btn_Close");
			at = s.WaitFor("Btn_tipGem [button]\n    UISign(Clone)", at);
			// Logged in again in the same run (switching account), the notices page again from the first.
			s.Type("click setupbtn");
			at = s.WaitFor("ExitAccBtn [button]", at);
			s.Type("click ExitAccBtn");
			at = s.LoginToMainMenu("demo", at);
			at = s.WaitFor("lb_NoTiceName \"欢迎\"", at);
			s.Type("click Btn_Close");
			at = s.WaitFor("lb_NoTiceName \"新车上线\"", at);
			s.Type("click Btn_Close");
			at = s.WaitFor("lb_NoTiceName \"活动预告\"", at);
			s.Type("click Btn_Close");
			s.WaitFor("Btn_tipGem [button]\n    UISign(Clone)", at);
		}
	}

	[Fact]
	public void SigningInMarksTheDayAndPaysTheReward()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click daysigninbtn");
			at = s.WaitFor("days[6] \"第7天\"", at);
			s.Type("click Btn_sign");
			// The reward window, for a reward outside a battle, offers its own exit alone.
			s.WaitFor("Btn_luckexit [button]", at);
			Assert.False(s.Shown("Btn_exit", at));
			at = s.WaitFor("signedMarks[0] \"已领取\"", at);
			s.WaitFor("Lb_Gold \"1100\"", at);
		}
	}

	[Fact]
	public void TheHolidaySignInPaysTheDaysReward()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click _objZhongQiuBtn");
			at = s.WaitFor("days[0] \"月饼1\"", at);
			s.Type("click Btn_receive");
			at = s.WaitFor("signedMarks[0] \"已领取\"", at);
			s.WaitFor("Lb_Gold \"1088\"", at);
		}
	}

	[Fact]
	public void TheOnlineRewardIsTakenWhenItsTimeHasCome()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			at = s.WaitFor("lb_countdown \"04:", at);
			Gm(s, "online 400");
			at = s.WaitFor("lb_clickreceive \"点击领取\"", at);
			s.Type("click onlingbtn");
			at = s.WaitFor("Lb_Diamond \"60\"", at);
			// The next reward (online row 900 s) counts down from the time played.
			s.WaitFor("lb_countdown \"0", at);
			Assert.Equal(900, s.server.Account("demo").nextOnlineReward);
		}
	}

	[Fact]
	public void TheDailyTaskRewardIsTakenAndTaskProgressShowsATip()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click achievementbtn");
			at = s.WaitFor("_lblTitleText \"每日登录\"", at);
			at = s.WaitFor("_objLingQu \"领取\"", at);
			s.Type("click _gridTask/0/_btnReceiveBtn");
			at = s.WaitFor("_objYiLingQu \"已领取\"", at);
			s.Type("click UIAchievement(Clone)/btnBack");
			at = s.WaitFor("cmdokbtn", at);
			Gm(s, "task 102 2");
			at = s.WaitFor("lb_name \"每日对战3场\"", at);
			s.WaitFor("lb_progress \"2/3\"", at);
		}
	}

	[Fact]
	public void LevelUpAndRankPromotionPopUp()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			Gm(s, "exp 150");
			at = s.WaitFor("lb_level \"2\"", at);
			s.WaitFor("_lblexp \"50 / 200\"", at);
			s.Type("click UIUserLevelUp(Clone)/btnBack");
			Gm(s, "score 120");
			at = s.WaitFor("lb_Duan \"白银\"", at);
			s.WaitFor("Lb_dangrading \"白银\"", at);
		}
	}

	[Fact]
	public void AnAnnouncementRunsOnTheGroundBanner()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			Gm(s, "announce 周末双倍金币！");
			s.WaitFor("_lblGroundMsg \"周末双倍金币！\"", at);
		}
	}

	[Fact]
	public void SettingsSendFeedbackSwitchAccountAndQuit()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click setupbtn");
			at = s.WaitFor("UISetupView(Clone)", at);
			s.Type("type ProblemfeedInput 太短");
			s.Type("click SubmitBtn");
			at = s.WaitFor("反馈内容不能少于20个字。", at);
			s.Type("type ProblemfeedInput 碰碰车在第三张地图上偶尔会卡在墙角里出不来，希望修复一下");
			s.Type("click SubmitBtn");
			at = s.WaitFor("ProblemfeedInput input=\"\"", at);
			int switched = at;
			s.Type("click ExitAccBtn");
			at = s.LoginToMainMenu("demo", at);
			// The closed connection of the switch is no network error (message 34).
			Assert.False(s.Shown("连接服务器失败", switched));
			s.Type("click setupbtn");
			at = s.WaitFor("ExitGameBtn [button]", at);
			s.Type("click ExitGameBtn");
			Assert.True(s.Exits());
		}
	}
}
