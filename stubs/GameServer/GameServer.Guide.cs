// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The lobby step guide: the step a player has saved (c2s_guide_step, kept in the record and sent back
// as s2c_showplayerinfo's guide) and the battle tips of a player who has not finished it (10030).
// The steps are the game's SystemGuidance table; a tip is GuidanceConfig row 100 + guidetips.
using System;
using ZalviTix;

public partial class GameServer
{
	const int BattleTip = 1;   // the stand-in's own rule: the tip of a battle's start (GuidanceConfig 101)

	// The step a finished guide has saved (step * 1000 + child, as the client sends it): the last row that saves one.
	static int FinishedGuide()
	{
		int saved = 0;
		foreach (SystemGuidance row in SingletonTable<SystemGuidanceManager>.Instance.GetAllItem()) {
			if (row.savestep == 1) saved = Math.Max(saved, row.step * 1000 + row.childstep);
		}
		return saved;
	}

	// The battle has begun: each of its players who has not finished the guide gets the tip (the client shows it 3 s).
	void GuideTips(GameBattle b)
	{
		foreach (PlayerRecord m in b.players) {
			if (m.guide < FinishedGuide()) {
				PushTo(m, 10030, new s2c_syn_guide_tips { guidetips = BattleTip });
				Print("battle " + b.id + ": 10030 s2c_syn_guide_tips " + BattleTip + " to " + m.name + " (guide step " + m.guide + ")");
			}
		}
	}
}
