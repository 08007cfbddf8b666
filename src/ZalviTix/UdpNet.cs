/*
 * Sends length-prefixed UDP datagrams to one server endpoint and receives replies in an
 * asynchronous loop. Each received datagram is split into a 12-byte header and a body, decoded by
 * the decoder registered for its message id, and queued. UpdateRecv then drains that queue on the
 * caller's thread and invokes the matching callbacks. Init must run before anything is sent or
 * received, and UnInit closes the socket, which ends the receive loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace ZalviTix
{
	/// <summary>
	/// UDP消息收发
	/// </summary>
	public class UdpNet
	{
		private UdpClient udpclient = null;

		private IPEndPoint remoteEP = null;

		private bool beInited = false;

		/// <summary>
		/// Both maps are keyed by message id and filled together by RegisteProtocol; registering
		/// the same id twice makes Dictionary.Add throw.
		/// </summary>
		private Dictionary<int, FuncDelegateDe> _decoders = new Dictionary<int, FuncDelegateDe>();

		private Dictionary<int, CallBackFunc> _callbacks = new Dictionary<int, CallBackFunc>();

		/// <summary>
		/// One builder is shared by every Send; Reset clears it before each message is built.
		/// </summary>
		private BuffBuilder bb = new BuffBuilder(1024);

		private List<PackageObject> m_recvObjs = new List<PackageObject>();

		public void Init(string ip, int port)
		{
			if (beInited) {
				return;
			}
			beInited = true;
			udpclient = new UdpClient(ip, port);
			udpclient.BeginReceive(new AsyncCallback(OnRecv), null);
		}

		public void UnInit()
		{
			beInited = false;
			if (udpclient == null) {
				return;
			}
			udpclient.Close();
			udpclient = null;
		}

		public void RegisteProtocol(int msgid, FuncDelegateDe decoder, CallBackFunc callback)
		{
			_decoders.Add(msgid, decoder);
			_callbacks.Add(msgid, callback);
		}

		public uint UserId { get; set; }

		public ushort RoomId { get; set; }

		public void Send(IMessage msg)
		{
			if (udpclient == null) {
				return;
			}
			// Until UserId is set to a nonzero value, messages are dropped without notice.
			if (UserId == 0) {
				return;
			}
			byte[] body = GenericBuilder.GenericsEncode(msg);
			// The header holds a 4-byte length, a 4-byte user id, a 2-byte room id and a 2-byte
			// message id, and the length includes it: a 20-byte body gives 32.
			int length = body.Length + 12;
			bb.Reset();
			bb.PushInt(length);
			bb.PushUint(UserId);
			bb.PushUint16(RoomId);
			bb.PushUint16(msg.MSGID);
			bb.PushBytes(body);
			byte[] buff = bb.GetBuff();
			udpclient.Send(buff, buff.Length);
		}

		private void OnRecv(IAsyncResult ar)
		{
			UdpClient client = udpclient;
			if (client == null) {
				return;
			}
			try {
				byte[] data = client.EndReceive(ar, ref remoteEP);
				if (data.Length >= 12) {
					BuffParser parser = new BuffParser(data);
					int length = parser.PopInt();
					int userId = parser.PopInt();
					int roomId = parser.PopUint16();
					int msgid = parser.PopUint16();
					// A datagram shorter than its declared length is discarded.
					if (length >= 12 && data.Length >= length) {
						byte[] body = parser.PopBytes(length - 12);
						FuncDelegateDe decoder;
						if (_decoders.TryGetValue(msgid, out decoder)) {
							object obj = decoder(body);
							lock (m_recvObjs) {
								m_recvObjs.Add(new PackageObject() { msgid = msgid, obj = obj });
							}
						}
					}
				}
			} catch (SocketException) {
				// A datagram refused (the server's port closed): nothing is received, the receiving goes on.
			} catch (Exception) when (!beInited || client != udpclient) {
				return; // the client closed (UnInit at a battle's end): the receiving ends
			}
			// The receive is started again after every datagram, including a refused one.
			try {
				client.BeginReceive(new AsyncCallback(OnRecv), null);
			} catch (Exception) when (!beInited || client != udpclient) {
				// closed meanwhile: the receiving ends
			}
		}

		public void UpdateRecv()
		{
			if (m_recvObjs.Count > 0) {
				List<PackageObject> list = null;
				lock (m_recvObjs) {
					// Swapping in a new list lets the callbacks run outside the lock while OnRecv
					// keeps adding to the new list.
					list = m_recvObjs;
					m_recvObjs = new List<PackageObject>();
				}
				for (int i = 0; i < list.Count; i++) {
					PackageObject package = list[i];
					if (_decoders.ContainsKey(package.msgid) && _callbacks.ContainsKey(package.msgid)) {
						_callbacks[package.msgid](package.obj);
					}
				}
			}
		}
	}
}
