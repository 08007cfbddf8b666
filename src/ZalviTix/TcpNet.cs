/*
 * Runs a framed TCP client. Connect opens the socket asynchronously under a 5-second timer, and a
 * chain of receive callbacks copies each chunk, rebuilds whole frames from the chunks and queues
 * them for UpdateRecv. Send builds a 22-byte header plus payload and only queues the frame;
 * UpdateSend, polled by the caller, writes the queue to the socket. Callbacks and timers run on
 * pool threads, so they only set flags and fill lists, and the polled CheckNetwork, UpdateSend and
 * UpdateRecv raise the connected, error and receive events. NetLoading separately raises a loading
 * flag once a wait has lasted 2 seconds.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ZalviTix
{
    /// <summary>
    /// Pairs the thread-pool wait registration with the event that cancels it; AutoResetEvent
    /// clears itself after releasing one wait.
    /// </summary>
    public class LoadingTimer {
        public RegisteredWaitHandle RegHandle = null;
        public AutoResetEvent AsyncWaitHandle = new AutoResetEvent(false);
    }

    /// <summary>
    /// 通信loadingbanner 
    /// </summary>
    public class NetLoading {
        private LoadingTimer m_loadingtimer = new LoadingTimer();
        /// <summary>
        /// Milliseconds a wait may last before the loading flag is raised.
        /// </summary>
        private int m_timeout = 2000;
        static NetLoading m_instance = new NetLoading();
        public bool m_bLoading = false;

        public NetLoading() {

        }

        /// <summary>
        /// Every caller shares the one instance created with the class, so all loading state is
        /// shared.
        /// </summary>
        public static NetLoading Singleton() {
            return m_instance;
        }

        void BeginLoading() {
            ClientLog.Instance.LogError("BeginLoading");
            m_bLoading = true;
        }

        /// <summary>
        /// If the banner is not showing yet, setting the event makes the pending wait finish
        /// without a timeout, so the flag is never raised. If the banner is already showing, only
        /// the flag is cleared. For example, with a reply after 500 ms no banner appears; with a
        /// reply after 2500 ms the flag is set at 2000 ms and cleared here.
        /// </summary>
        public void EndLoading() {
            if (m_bLoading == false) {
                m_loadingtimer.AsyncWaitHandle.Set();
                return;
            }
            ClientLog.Instance.LogError("EndLoading");
            m_bLoading = false;
        }

        /// <summary>
        /// Registers a one-shot wait: WatchTimeOut runs after m_timeout ms, or earlier if
        /// EndLoading sets the event.
        /// </summary>
        public void NeedLoading() {
            m_loadingtimer.RegHandle = ThreadPool.RegisterWaitForSingleObject(m_loadingtimer.AsyncWaitHandle, WatchTimeOut, m_loadingtimer, m_timeout, true);
        }

        /// <summary>
        /// timeout is true when the 2000 ms passed with no signal; otherwise EndLoading signalled,
        /// so the registration is released.
        /// </summary>
        private void WatchTimeOut(object state, bool timeout) {
            LoadingTimer lt = state as LoadingTimer;
            if (timeout) {
                BeginLoading();
            }
            else {
                m_loadingtimer.RegHandle.Unregister(null);
            }
        }
    }

    /// <summary>
    /// Reassembly state for one incoming frame. IsComplete true means the next chunk must start a
    /// new frame; otherwise CurrentSize counts the bytes gathered toward CompleteSize.
    /// </summary>
    internal class stPackage
    {
        public stPackage()
        {
            IsComplete = true;
            CurrentSize = 0;
        }

        public bool IsComplete { get; set; }

        public int CompleteSize { get; set; }

        public int CurrentSize { get; set; }

        /// <summary>
        /// Collects the bytes of the frame being rebuilt; Reset empties it before each new frame.
        /// </summary>
        public BuffBuilder bb = new BuffBuilder(8192 * 2);

        public byte[] GetPackage()
        {
            return bb.GetBuff();
        }

        /// <summary>
        /// Puts the state back to expecting a new frame, as in the constructor.
        /// </summary>
        public void Reset()
        {
            bb.Reset();
            IsComplete = true;
            CurrentSize = 0;
            CompleteSize = 0;
        }
    }

    /// <summary>
    /// 待发送的数据包
    /// </summary>
    class SendMessage
    {
        public byte[] m_sendbuff;       //数据包的二进制
        public uint m_syncindex;        //数据包的顺序号
        public bool m_bloading;         //是否满足发包就loading的要求
        /// <summary>
        /// Used by ReSend to print the message id next to the sequence number in its log.
        /// </summary>
        public uint m_msgid;

        public SendMessage(byte[] buf, uint syn, bool ld, uint msgid)
        {
            m_sendbuff = buf;
            m_syncindex = syn;
            m_bloading = ld;
            m_msgid = msgid;
        }
    }

    /// <summary>
    /// Each queue is shared across threads under its own lock object, while the status flags are
    /// plain fields read by the polling methods.
    /// </summary>
    public class TcpNet
    {
        public event Action OnConnectedEvent;
        public event Action<uint, uint, byte[]> OnRecvEvent;
        public event Action OnNetErrorEvent;
        public event Action OnConnectTimeoutEvent;
        public event Action OnRecvTimeoutEvent;
        /// <summary>
        /// Connect, receive and timeout failures all end the same way: the socket is closed and the
        /// error flag is set for CheckNetwork and the update methods to see.
        /// </summary>
        public  void OnConnectError(string s) {
            this.Close();
            this.m_isNetworkErr = true;
        }

		public void OnConnectTimeout()
		{
            this.Close();
            this.m_isNetworkErr = true;
		}

		public  void OnRecvError(string s) {
            this.Close();
            this.m_isNetworkErr = true;
        }

        public void OnRecvTimeout()
        {
            this.Close();
            this.m_isNetworkErr = true;
        }

        public uint UserId { get; set; }

        /// <summary>
        /// Write-only: keys m_rc4 with the UTF-8 bytes of the string.
        /// </summary>
        public string Key
        {
            set
            {
                this.m_rc4.initkey(Encoding.UTF8.GetBytes(value));
            }
        }

        string m_ip;
        int m_port;

        private Socket m_socket;
        /// <summary>
        /// 16383 bytes, used for the OS send and receive buffer sizes and for the size of
        /// m_recvBuff.
        /// </summary>
        private const int BUFFSIZE = 8192*2 -1;

        //线程间不同步使用布尔
        private bool m_isConnecting = false;    //是否正在连接中...
        private bool m_isNetworkErr = false;    //是否网络错误
        private bool m_isOnConnected = false;   //是否连接成功, 在主循环驱动

        /// <summary>
        /// Both timers are one-shot; a value of 5000 means a wait of 5 seconds.
        /// </summary>
        private const int m_conn_timeout = 5000;//连接超时时间
        private const int m_recv_timeout = 5000;//接受超时时间

        private System.Threading.Timer m_connTimer;
        private System.Threading.Timer m_recvTimer;

		//序列号
        private uint m_dwSynIndex = 0;

		//rc4
        private RC4 m_rc4 = new RC4();
        /// <summary>
        /// Runs on a pool thread. On success it stops the connect timer so no timeout fires, sets
        /// m_isOnConnected for the next CheckNetwork call and starts the receive loop.
        /// </summary>
        void OnEndConnect(System.IAsyncResult ar)
        {
            try
            {
                m_socket.EndConnect(ar);
            }
            catch (SocketException e)
            {
                OnConnectError(e.ToString());
                return;
            }

            m_connTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            m_isConnecting = false;
            m_isOnConnected = true;

            m_socket.BeginReceive(m_recvBuff, 0, m_recvBuff.Length, SocketFlags.None, OnEndRecv, null);
        }

        /// <summary>
        /// Reuses the address and port saved by the last Connect call.
        /// </summary>
        public void ReConnect() {
            Connect(this.m_ip, this.m_port);
        }

        public void Connect(string ip, int port)
        {
            // A second call while a connect is pending is ignored; Close clears this flag.
            if (this.m_isConnecting)
                return;
            this.m_isConnecting = true;
            this.m_isNetworkErr = false;

            if (m_connTimer == null)
            {
                // Built once with no due time and armed again on each call; if it fires before
                // OnEndConnect stops it, the socket is closed and the error flag is set.
                m_connTimer = new System.Threading.Timer((object o) => { this.OnConnectTimeout(); }, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
            }
            m_connTimer.Change(m_conn_timeout, System.Threading.Timeout.Infinite);

            this.m_ip = ip;
            this.m_port = port;

            // A new socket is made on every attempt; Close shuts down only the previous socket.
            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			m_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            m_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, BUFFSIZE);
            m_socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, BUFFSIZE);
            // Linger with time 0 means Close drops unsent data and resets the connection rather
            // than waiting.
            m_socket.LingerState.Enabled = true;
            m_socket.LingerState.LingerTime = 0;

            // Sequence numbers start again from 0 on each new connection.
            m_dwSynIndex = 0;
            //----------------连接服务器吧-------------------
            try
            {
                lock (sockLocker)
                {
                    m_socket.BeginConnect(this.m_ip, this.m_port, OnEndConnect, null);
                }
            }
            catch (SocketException e)
            {
				OnConnectError(e.ToString());
            }
        }

        stPackageHead packhead = new stPackageHead();

        //头
        stMessageHead msghead = new stMessageHead();

        stPackage m_package = new stPackage();

        #region send       

        /// <summary>
        /// 添加要发送的消息到缓存, int32的前面部分打包到时候发送
        /// </summary>
        public void Send(Byte[] buffbuffObj, ushort wProto, uint dwMsgId, bool bloading)
        {
            // A payload longer than 65535 bytes would not fit this ushort length.
            ushort sendbufflen = 0;   //数据包的content长度
            if (buffbuffObj == null)
            {
                sendbufflen = 0;
            }
            else
            {
                sendbufflen = (ushort)buffbuffObj.Length;
            }

            // The frame's own head: UpdateRecv parses each received frame into the field meanwhile.
            stPackageHead packhead = new stPackageHead();
            // Each frame is a 6-byte package head (checksum, mark, length) and then a 16-byte
            // message head, so the header is 22 bytes.
            packhead.wMark = 0xAA55;
            // wDataLen counts the message head and the payload but not the package head. For
            // example, a 10-byte payload gives 16 + 10 = 26.
            packhead.wDataLen = (ushort)(sizeof(UInt16) * 2 + sizeof(UInt32) * 3 + sendbufflen);
            // Derived only from wDataLen. For 26 (0x001A): 0x001A ^ 0xBBCC = 0xBBD6, and 0xBBD6 &
            // 0x8AAA = 0x8A82.
            packhead.wCheckSum = (UInt16)((packhead.wDataLen ^ 0xbbcc) & 0x8aaa);  //这两个数是随便写的, 注意多个地方用到

            BuffBuilder newbuff = new BuffBuilder(sizeof(ushort) * 3 + sizeof(UInt16) * 2 + sizeof(UInt32) * 3 + sendbufflen);

            newbuff.PushUint16(packhead.wCheckSum);
            newbuff.PushUint16(packhead.wMark);
            newbuff.PushUint16(packhead.wDataLen);

            //msghead
            newbuff.PushUint16(sendbufflen);
            newbuff.PushUint16(wProto);
            newbuff.PushUint32(dwMsgId);
            newbuff.PushUint32(m_dwSynIndex);
            // The outgoing head ends with UserId, while UpdateRecv reads that same slot of an
            // incoming head as an error code.
            newbuff.PushUint32(UserId);

            newbuff.PushBytes(buffbuffObj);

            byte[] finalbuff = newbuff.GetBuff();

            // Heartbeats do not advance the counter. The queued record stores the counter after
            // this step, so for other messages it is one above the index written into the bytes.
            if (dwMsgId != (uint)E_SYS_MSG_ID.HEART)
            {
                this.m_dwSynIndex++; //增加包序列号
            }

			lock (sendLocker){
                m_sendMessages.Add(new SendMessage(finalbuff, this.m_dwSynIndex, bloading, dwMsgId));
			}
        }

        #endregion

        /// <summary>
        /// Runs on a pool thread for each completed receive. It hands the chunk to CheckRecvPackage
        /// and then starts the next receive, which keeps a chain of receives going.
        /// </summary>
        private void OnEndRecv(System.IAsyncResult ar)
        {
            try
            {
                int reclen = m_socket.EndReceive(ar);
                // Zero bytes means the peer closed the connection; the chain of receives stops
                // here.
                if (reclen == 0)
                {
                    m_isNetworkErr = true;
                    return;
                }

                // Any data counts as the reply, so the receive timeout armed by UpdateSend is
                // stopped.
                if (m_recvTimer != null)
                {
                    m_recvTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                }

				// The chunk is copied because m_recvBuff is reused by the next BeginReceive.
				BuffBuilder recvbuff = new BuffBuilder(reclen);
                recvbuff.PushRangeBuff(m_recvBuff, reclen);
                m_recvBuffs.Add(recvbuff.GetBuff());

                //开始检查包是否可以提取
                CheckRecvPackage();

                m_socket.BeginReceive(m_recvBuff, 0, m_recvBuff.Length, SocketFlags.None, OnEndRecv, null);
            }
            catch (SocketException e)
            {
				OnRecvError(e.ToString());
            }
            catch (ObjectDisposedException e)
            {
				OnRecvError(e.ToString());
            }
        }

        private byte[] m_recvBuff = new byte[BUFFSIZE];

		//轮询频繁的方法放在这里
	
		//检测网络
		public void CheckNetwork(){
            // The flag is cleared before the event is raised, so OnConnectedEvent fires once per
            // successful connect. OnNetErrorEvent, however, fires on every call while the error
            // flag stays set.
            if (m_isOnConnected)
            {
                m_isOnConnected = false;
                OnConnectedEvent();
            }
            if (m_isNetworkErr) {
                OnNetErrorEvent();
            }
		}

        /// <summary>
        /// 发送数据
        /// </summary>
        public void UpdateSend()
        {
            //网络断开
			if (m_isNetworkErr)
            {
				// While the network is down, queued messages are dropped, not kept.
				m_sendMessages.Clear();
				return;
            }

            lock (sendLocker)
            {
                if (m_sendMessages.Count == 0)
                {
                    return;
                }
            }

            byte[] sendbuff = null;
            SendMessage psm = null;

			// Each message is taken off the queue under the lock, but the blocking socket write
			// runs outside it, so Send can keep adding to the queue meanwhile.
			while(true)
			{
				lock (sendLocker)
				{
					if (m_sendMessages.Count == 0)
					{
						break;
					}

					psm = m_sendMessages[0];
					m_sendMessages.RemoveAt(0);

                    if (psm == null)
                    {
                        continue;
                    }

                    sendbuff = psm.m_sendbuff;

                    if (sendbuff == null)
                    {
						continue;
                    }
				}

				//都没问题,开始真正发送
				try
				{
					// A message marked for loading arms the 5-second receive timer; if no data
					// comes back before it fires, OnRecvTimeout closes the socket.
					if (psm.m_bloading)
					{
                        if (m_recvTimer == null)
                        {
                            m_recvTimer = new System.Threading.Timer((object o) => { this.OnRecvTimeout(); }, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                        }
                        m_recvTimer.Change(m_recv_timeout, System.Threading.Timeout.Infinite);
					}

					int sendLen = m_socket.Send(sendbuff, sendbuff.Length, SocketFlags.None);

					// A short write ends the loop for this call.
					if (sendbuff.Length != sendLen)
					{
						break;
					}
				}
				catch (SocketException e)
				{
					OnRecvError(e.ToString());
				}
			}
        }

        //检查是否组成一个完整的包
        private bool IsLastPackageBuff(byte[] buf)
        {
            // Chunks under 6 bytes cannot hold a package head and are dropped when a new frame is expected.
            if (buf == null || (m_package.IsComplete && buf.Length < 6))
            {
                m_recvBuffs.RemoveAt(0);
                return false;
            }

            // A new frame: its 6-byte package head is read from the start of this chunk to learn
            // the frame length.
            if (m_package.IsComplete == true)
            {
                //上一个数据包完整
                m_package.Reset();

                //处理当前数据
                BuffParser bs = new BuffParser(buf);
                stPackageHead head = new stPackageHead();
                head.wCheckSum = bs.PopUint16();
                head.wMark = bs.PopUint16();
                head.wDataLen = bs.PopUint16();

                // Anything shorter than the 16-byte message head cannot be a frame, so the chunk
                // is dropped.
                if (head.wDataLen < sizeof(UInt16) * 2 + sizeof(UInt32) * 3)
                {
                    //乱包, 丢掉当前buff
                    m_recvBuffs.RemoveAt(0);
                    return false;
                }

                // The full frame length is wDataLen plus the marshalled size of stPackageHead.
                m_package.CompleteSize = head.wDataLen + System.Runtime.InteropServices.Marshal.SizeOf(head);

                //检查一个完整包的大小
                if (buf.Length < m_package.CompleteSize)
                {
                    // The frame is still short: the chunk is kept in m_package and IsComplete
                    // false sends the next chunk to the other branch.
                    m_package.bb.PushBytes(buf);
                    m_package.IsComplete = false;
                    m_package.CurrentSize = buf.Length;
                    m_recvBuffs.RemoveAt(0);
                    return false;
                }
                else if (buf.Length > m_package.CompleteSize)
                {
                    //粘包
                    m_package.bb.PushRangeBuff(buf, m_package.CompleteSize);
                    m_package.IsComplete = true;
                    // The bytes after this frame replace the first chunk, so the next loop begins
                    // a new frame with them. For example, with CompleteSize 32 and a 50-byte
                    // chunk, 32 bytes finish the frame and 18 are left.
                    byte[] leftbuff = new byte[buf.Length - m_package.CompleteSize];
                    Array.Copy(buf, m_package.CompleteSize, leftbuff, 0, buf.Length - m_package.CompleteSize);

                    m_recvBuffs[0] = leftbuff;
                    return true;
                }
                else
                {
                    //包是完整的
                    m_package.bb.PushBytes(buf);
                    m_package.IsComplete = true;
                    m_recvBuffs.RemoveAt(0);
                    return true;
                }
            }
            else
            {
                //上次的数据包还没得到完整传输, 接着接收
                //客户端不需要丢包

                //检查一个完整包的大小
                if (m_package.CurrentSize + buf.Length < m_package.CompleteSize)
                {
                    m_package.bb.PushBytes(buf);
                    m_package.CurrentSize += buf.Length;
                    m_recvBuffs.RemoveAt(0);
                    return false;
                }
                else if (m_package.CurrentSize + buf.Length > m_package.CompleteSize)
                {
                    // Only the bytes still missing are taken. For example, with CompleteSize 32,
                    // CurrentSize 20 and a 30-byte chunk, 12 bytes finish the frame and 18 are
                    // left for the next one.
                    int leftsize = m_package.CompleteSize - m_package.CurrentSize;
                    //粘包
                    m_package.bb.PushRangeBuff(buf, leftsize);
                    m_package.IsComplete = true;
                    byte[] leftbuff = new byte[buf.Length - leftsize];
                    Array.Copy(buf, leftsize, leftbuff, 0, buf.Length - leftsize);

                    m_recvBuffs[0] = leftbuff;
                    return true;
                }
                else
                {
                    //包是完整的
                    m_package.bb.PushBytes(buf);
                    m_package.IsComplete = true;
                    m_recvBuffs.RemoveAt(0);
                    return true;
                }
            }
        }

        /// <summary>
        /// 检查缓存中的buff能够不能组成完整的包
        /// 如果发现乱包，丢掉当前接收到的buff，重新找下一个包开始的地方
        /// </summary>
        private void CheckRecvPackage()
        {
            if (m_recvBuffs.Count == 0)
            {
                return;
            }

            byte[] bufferobj = null;
            // Every call to IsLastPackageBuff removes or shortens the first chunk, so the loop
            // ends once all the chunks are used up.
            while (true)
            {
                if (m_recvBuffs.Count == 0)
                {
                    break;
                }

                bufferobj = m_recvBuffs[0];

                // A true result means m_package holds one whole frame, which is queued for
                // UpdateRecv under recvLocker.
                if (IsLastPackageBuff(bufferobj))
                {
                    //收到新包
                    byte[] sendbuff = m_package.GetPackage();
                    lock (recvLocker)
                    {
                        m_recvPackages.Add(sendbuff);
                    }
                }
            }
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        public void UpdateRecv()
        {
			//网络错误直接返回
			if(m_isNetworkErr){
				return;
			}
			
			byte[] sendbuff = null;

			// Only one frame is delivered per call, so the caller must poll again for the rest.
			lock (recvLocker)
			{
				if (m_recvPackages.Count == 0)
				{
					return;
				}

				sendbuff = m_recvPackages[0];
				m_recvPackages.RemoveAt(0);
			}

			// Frames shorter than the 22-byte header are skipped.
			if(sendbuff==null || sendbuff.Length < 22){
				return;
			}

            BuffParser bp = new BuffParser(sendbuff);

            packhead.wCheckSum = bp.PopUint16();
            packhead.wMark = bp.PopUint16();
            packhead.wDataLen = bp.PopUint16();

            //分析网络头
            msghead.wMsgLen = bp.PopUint16();
            msghead.wProto = bp.PopUint16();
            msghead.dwMsgId = bp.PopUint32();
            msghead.dwSynIndex = bp.PopUint32();
            // The fields are read in the same order Send writes them.
            msghead.dwErrCode = bp.PopUint32(); //错误码

            // The payload is everything after the 22 header bytes, even if wMsgLen gives another
            // length.
            int objlen = sendbuff.Length - 22;
            sendbuff = bp.PopBytes(objlen);
            OnRecvEvent(msghead.dwMsgId, msghead.dwErrCode, sendbuff);
        }

		//删除掉已回应的发包
		private void AckResendMessage(uint syn){
            lock (sendLocker)
            {
                if (m_reSendMessages.Count == 0)
                {
                    return;
                }

                SendMessage sm = null;

                int count = 0;
				for(int i=0; i<m_reSendMessages.Count; ++i){
                    sm = m_reSendMessages[i];
                    if (sm == null)
                    {
                        count = i + 1;
                        continue;
                    }

					if(sm.m_syncindex > syn){
                        break;
					}
                    else
                    {
                        count = i + 1;
                    }
				}

                if (count > 0)
                {
                    m_reSendMessages.RemoveRange(0, count);
                }
			}
		}

        /// <summary>
        /// 重连成功, 重发
        /// </summary>
        public void ReSend()
        {
            // Messages waiting to be resent go ahead of those queued since the loss. For example,
            // resend [3,4] and pending [5] give the queue [3,4,5].
            lock (sendLocker)
            {
				m_reSendMessages.AddRange(m_sendMessages);
				m_sendMessages = m_reSendMessages;
				m_reSendMessages = new List<SendMessage>();
            }

            string msgsmg = "send msg list:";
			foreach(SendMessage sm in m_sendMessages){
				msgsmg += " [syn=" + sm.m_syncindex + " msg=" + ((E_SYS_MSG_ID)(ushort)sm.m_msgid).ToString() + "]";
			}
            ClientLog.Instance.LogError(msgsmg);

            // Clearing the flag lets UpdateSend and UpdateRecv work again.
            this.m_isNetworkErr = false;
        }

        public bool IsConnect()
        {
            // A socket that is still connecting does not count as connected.
            return m_socket != null && m_socket.Connected && !m_isConnecting;
        }

        /// <summary>
        /// sockLocker keeps this from overlapping the BeginConnect call in Connect.
        /// </summary>
        public void Close()
        {
            lock (sockLocker)
            {
                if (m_socket != null && m_socket.Connected)
                {
                    m_socket.Shutdown(SocketShutdown.Both);
                    m_socket.Close();
                }
            }

            m_isConnecting = false;
        }

        #region 缓存buff池, 多线程， 线程安全
        /// <summary>
        /// Raw chunks waiting to be rebuilt into frames; filled and emptied by the receive callback
        /// path.
        /// </summary>
        private List<byte[]> m_recvBuffs = new List<byte[]>();
        /// <summary>
        /// Whole frames shared between the receive callbacks and UpdateRecv under recvLocker.
        /// </summary>
        private List<byte[]> m_recvPackages = new List<byte[]>();
        /// <summary>
        /// Frames built by Send and waiting for UpdateSend; ReSend swaps in a new list under
        /// sendLocker.
        /// </summary>
        private List<SendMessage> m_sendMessages = new List<SendMessage>();
        /// <summary>
        /// Frames kept for resending, trimmed by AckResendMessage and moved to the front of the
        /// send queue by ReSend.
        /// </summary>
        private List<SendMessage> m_reSendMessages = new List<SendMessage>();
        private object sendLocker = new object();
        private object recvLocker = new object();
        private object sockLocker = new object();
        #endregion
    }
}
