using Xunit;

// Lists as a user reaches them (see GameSession): a list longer than its rows scrolls by dragging it.
public class JobInputTests
{
	[Fact]
	public void MailListDraggedReachesItsFourthMail()
	{
		using (GameSession s = new GameSession()) {
			PlayerRecord p = s.server.Account("demo");
			p.mails.Add(PlayerRecord.NewMail("赛季奖励", "第一赛季的奖励已发放。"));
			p.mails.Add(PlayerRecord.NewMail("维护通知", "服务器将于周二维护。"));
			int at = s.LoginToMainMenu();
			s.Type("click Btn_Close");
			s.Type("click mailbtn");
			// Three rows show the first three mails; dragging the list up hands the top row the fourth.
			at = s.WaitFor("lbltitle \"赛季奖励\"", at);
			s.Type("drag MailscrollView 0 100");
			at = s.WaitFor("lbltitle \"维护通知\"", at);
			s.Type("click MailList[0]");
			s.WaitFor("contentlb \"服务器将于周二维护。\"", at);
		}
	}
}
