/*
 * Drives a running GameSession through typed commands such as click and type, waits for text to
 * appear in the session's output, and checks the server's account records through
 * s.server.Account. Each WaitFor is given the point returned by an earlier one, so the checks
 * follow the order of the screens. Where a second player is needed, RawPlayer logs in over TCP,
 * first on the login port and then on the game port, and exchanges frames that the test builds and
 * parses itself.
 */
using System;
using System.Net.Sockets;
using System.Text;
using Xunit;
using ZalviTix;

// The social jobs as a user runs them (see GameSession): player card, mail, friends, chat, rank list
// and badge shop. A second player ("lily", a known account) speaks the client's wire format on its own
// socket where a job needs two players on the server.
public class JobSocialTests
{
	[Fact]
	public void PlayerCardShowsTheServersRecordAndRenameSexAndHeadChangeIt()
	{
		using (GameSession s = new GameSession()) {
			// The value in at is passed to each WaitFor, and only results assigned back to it move
			// the start point, so a wait whose result is dropped does not change where later waits
			// begin.
			int at = s.LoginToMainMenu();
			s.Type("click headportrait");
			at = s.WaitFor("UIPlayerInfoView(Clone)", at);
			s.WaitFor("_lblPlayerName \"demo\"", at);
			s.Type("click _btnOpenRename");
			s.Type("type renameinput Neo");
			s.Type("click _btnReNameOK");
			at = s.WaitFor("_lblPlayerName \"Neo\"", at);
			s.WaitFor("lblplayername \"Neo\"", at);   // the main menu too
			s.Type("click _btnChangSex");
			at = s.WaitFor("_spSex sprite=xingbei_nanxiao", at);
			s.Type("click _btnChangHead");
			s.Type("click 2/_btnSelectHeadIcon");
			s.WaitFor("tex_touxiang sprite=head_2_max", at);
			// The server record holds the new name, and changenamecount reads 1 after the single
			// rename.
			Assert.Equal("Neo", s.server.Account("demo").name);
			Assert.Equal(1, s.server.Account("demo").changenamecount);
		}
	}

	[Fact]
	public void MailIsReadItsGoldCollectedAndTheReadMailDeleted()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click Btn_Close");
			s.Type("click mailbtn");
			at = s.WaitFor("lbltitle \"系统公告\"", at);
			// The notice is read; the welcome mail's 200 gold is collected.
			s.Type("click MailList[1]");
			at = s.WaitFor("contentlb \"本周末双倍金币活动开启。\"", at);
			s.Type("click Btn_Back");
			s.Type("click MailList[0]");
			at = s.WaitFor("Btn_Receivelb \"领取\"", at);
			s.Type("click Btn_Receive");
			// Collecting the welcome mail's 200 gold brings the shown gold to 1200, so the account
			// starts this test with 1000.
			at = s.WaitFor("Lb_Gold \"1200\"", at);
			s.WaitFor("maillb \"200\"", at);
			s.Type("click Btn_confirm");
			s.Type("click Btn_delete");
			s.WaitFor("nomailLb \"暂无邮件\"", at);
			// The delete empties the mail list on the server record as well as the list on screen.
			Assert.Empty(s.server.Account("demo").mails);
		}
	}

	[Fact]
	public void FriendRequestFromAnotherPlayerIsAgreedAndChatReachesBoth()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			using (RawPlayer lily = new RawPlayer(s.server, "lily")) {
				// Lily applies to befriend demo by demo's server user id and waits for a frame
				// with id 10033 before demo's clicks begin.
				lily.Send(new c2s_friend_option { option = (int)eFriendsOpt.ApplyFriend, userid = s.server.Account("demo").userid });
				lily.Receive(10033);
				s.Type("click Btn_Close");
				s.Type("click friendbtn");
				at = s.WaitFor("friendsnullLb \"暂无好友\"", at);
				s.Type("click auditbtn");
				at = s.WaitFor("playername_audit \"lily\"", at);
				s.Type("click FriendAndAudits[0]/audititem/agreebtn");
				s.Type("click friendbtn");
				at = s.WaitFor("playername_friends \"lily\"", at);
				// Agreeing on demo's side puts demo's user id into lily's friend list on the
				// server.
				Assert.Contains(s.server.Account("demo").userid, s.server.Account("lily").friends);

				// World chat: lily's line shows in demo's window; demo's line reaches lily.
				s.Type("click UIFriendsView(Clone)/btnBack");
				s.Type("click chatbtn");
				at = s.WaitFor("lv_title \"世界聊天\"", at);
				// The textlen value is 13, one more than the 12 characters of the text.
				lily.Send(new c2s_chat { channel = 0, userid = 0, textlen = 13, text = "hi from lily" });
				at = s.WaitFor("no_info \"hi from lily\"", at);
				s.Type("type sendobj/chatinfo hello");
				s.Type("click sendbtn");
				s.WaitFor("info \"hello\"", at);
				// Frames with id 10108 from any other sender are skipped. If demo's line never
				// arrives, the 10-second receive timeout makes Receive throw and the test fails.
				while (true) {
					s2c_chat c = GenericParser.GenericsDecode<s2c_chat>(lily.Receive(10108));
					if (c.user.name == "demo") { Assert.Equal("hello", c.text); break; }
				}
			}
		}
	}

	[Fact]
	public void RankListOrdersBySeasonScoreAndTheBadgeShopSpendsBadges()
	{
		using (GameSession s = new GameSession()) {
			int at = s.LoginToMainMenu();
			s.Type("click Btn_Close");
			s.Type("click rankinglistbtn");
			// lily (120) above demo (0), though demo's account is the older.
			at = s.WaitFor("lblrank \"1\"\n              rankinglistPanelItem\n                Lb_name \"lily\"", at);
			s.WaitFor("lblrank \"2\"\n              rankinglistPanelItem\n                Lb_nameme \"demo\"", at);
			s.WaitFor("lblbadgecount \"30\"", at);
			s.Type("click badgeshopbtn");
			s.Type("click clickbuybtn");
			s.Type("click ConfirmBtn");
			// One purchase lowers the count from 30 to 20, a cost of 10 badges; the asserts below
			// check this on the server record along with one unit of material 101.
			s.WaitFor("lblbadgecount \"20\"", at);
			PlayerRecord demo = s.server.Account("demo");
			Assert.Equal(20, demo.badge);
			Assert.Equal(1, demo.materials[101]);
		}
	}


	// A second player on the wire: logs in (login server, then game server) and sends/receives frames.
	class RawPlayer : IDisposable
	{
		Socket socket;
		/// <summary>
		/// The syn value is the sequence number written into each sent frame; it restarts at 0 for
		/// the game server connection.
		/// </summary>
		uint syn;
		/// <summary>
		/// The user id comes from the login server's reply and is written into every frame header.
		/// </summary>
		int userid;

		public RawPlayer(GameServer server, string account)
		{
			socket = Connect(server.LoginPort);
			// The token is the account name with a fixed 9-character suffix, and tokenlen is one
			// more than the token's length: 4 + 9 + 1 = 14 for lily.
			Send(new c2s_login { version = 20170921, channel = 0, tokenlen = (uint)account.Length + 10, token = account + "|x|secret" });
			userid = GenericParser.GenericsDecode<l2c_user_login>(Receive(1)).userid;
			// The login connection is closed once the user id is read; everything after this goes
			// over a new connection to the game port.
			socket.Close();
			socket = Connect(server.GamePort);
			syn = 0;
			Send(new c2s_real_login { userid = userid });
			// The constructor returns only after a frame with id 10001 arrives, so the tests send
			// on a game session that has already answered the login.
			Receive(10001);
		}

		static Socket Connect(int port)
		{
			// With a 10000 ms receive timeout, a frame that never comes makes Socket.Receive throw
			// a SocketException instead of hanging the test.
			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ReceiveTimeout = 10000 };
			s.Connect("127.0.0.1", port);
			return s;
		}

		public void Send(IMessage msg)
		{
			byte[] body = GenericBuilder.GenericsEncode(msg);
			// The dataLen value counts the body plus the 16 header bytes after the dataLen field
			// (body length, kind, message id, sequence and user id). The three fields before it
			// bring the frame to 22 + body bytes; for example, a 10-byte body gives a dataLen of
			// 26 and a 32-byte frame. The ushort cast holds only for bodies up to 65519 bytes.
			ushort dataLen = (ushort)(16 + body.Length);
			BuffBuilder bb = new BuffBuilder(22 + body.Length);
			bb.PushUint16((ushort)((dataLen ^ 0xBBCC) & 0x8AAA));
			bb.PushUint16(0xAA55);
			bb.PushUint16(dataLen);
			bb.PushUint16((ushort)body.Length);
			bb.PushUint16(msg.ProtoKind);
			bb.PushUint32(msg.MSGID);
			// Post-increment means the first frame on a connection carries 0.
			bb.PushUint32(syn++);
			bb.PushUint32((uint)userid);
			bb.PushBytes(body);
			byte[] frame = bb.GetBuff();
			socket.Send(frame);
		}

		// The body of the next frame with this id (other frames are skipped).
		public byte[] Receive(uint msgId)
		{
			// Each pass reads a 22-byte header and takes dataLen from bytes 4–5 and the id from
			// bytes 10–13. It then reads dataLen - 16 bytes, which is exactly the body, because
			// the header already held those 16 bytes. Frames with another id are read in full and
			// dropped, so the stream stays aligned on frame starts.
			while (true) {
				byte[] head = Read(22);
				BuffParser bp = new BuffParser(head);
				bp.PopUint16(); bp.PopUint16();
				int dataLen = bp.PopUint16();
				bp.PopUint16(); bp.PopUint16();
				uint id = bp.PopUint32();
				byte[] body = Read(dataLen - 16);
				if (id == msgId) return body;
			}
		}

		byte[] Read(int n)
		{
			byte[] buf = new byte[n];
			// Socket.Receive may return fewer bytes than asked for, so the loop keeps reading
			// until n bytes are in; a return of 0 means the other side closed the connection.
			for (int got = 0; got < n; ) {
				int k = socket.Receive(buf, got, n - got, SocketFlags.None);
				if (k == 0) throw new Exception("closed");
				got += k;
			}
			return buf;
		}

		public void Dispose() { socket.Close(); }
	}
}
