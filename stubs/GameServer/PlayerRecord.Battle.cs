// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's battle state: the battle the player is in, and the score and kills it made there.
using System;
using System.Net;

public partial class PlayerRecord
{
	public int battleId;        // the battle room (s2c_enterbattle.roomid) the player is in, 0: none
	public int battleScore;
	public int battleKills;
	public IPEndPoint udp;      // where the client's position packets come from
	public int battles;         // battles finished
}
