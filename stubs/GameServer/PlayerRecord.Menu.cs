// Plain stand-in of the game's servers (HTTP text files, login server, game server) on 127.0.0.1.
// The record's main-menu state (sign-ins, online rewards, achievements and daily tasks, feedback)
// and the replies built from it. Rewards and targets come from the game's own tables.
using System;
using System.Collections.Generic;
using ZalviTix;

public partial class PlayerRecord
{
	// 7-day and holiday sign-in: days signed and the day of the last sign (local date).
	public int signinDays = 0;
	public DateTime lastSignin = DateTime.MinValue;
	public int zhongqiuDays = 0;
	public DateTime lastZhongqiu = DateTime.MinValue;
	// Online rewards: every row of the online table claimed.
	public bool onlineRewardsDone = false;
	// Achievements (achive table) and daily tasks (task table): id -> progress and state
	// (0 not finished, 1 finished not taken, 2 taken).
	public Dictionary<int, s2c_achievementdata> achievements;
	public Dictionary<int, s2c_achievementdata> tasks;
	public List<string> feedback = new List<string>();

	public s2c_activity_info SignInfo()
	{
		return new s2c_activity_info { signinDays = signinDays, signinToday = lastSignin.Date == DateTime.Now.Date ? 1 : 0 };
	}

	public s2c_zhongqiu_info ZhongQiuInfo()
	{
		return new s2c_zhongqiu_info { signinDays = zhongqiuDays, signinToday = lastZhongqiu.Date == DateTime.Now.Date ? 1 : 0 };
	}

	// Fills the lists from the tables on first use.
	public void InitQuests()
	{
		if (achievements != null) return;
		achievements = new Dictionary<int, s2c_achievementdata>();
		tasks = new Dictionary<int, s2c_achievementdata>();
		foreach (AchiData a in SingletonTable<AchiDataManager>.Instance.GetAllItem()) {
			if (SingletonTable<TaskDataManager>.Instance.GetItem(a.id) == null) achievements[a.id] = new s2c_achievementdata { id = a.id };
		}
		foreach (TaskData t in SingletonTable<TaskDataManager>.Instance.GetAllItem()) tasks[t.id] = new s2c_achievementdata { id = t.id };
	}

	// The target of a "kind,count" finish cell.
	public static int Target(string finish)
	{
		string[] f = finish.Split(',');
		return f.Length > 1 ? int.Parse(f[1]) : 0;
	}

	// Adds progress to every quest of this kind ("kind,count": 1 = log in, 2 = play a battle ...);
	// returns the tasks that changed.
	public List<s2c_achievementdata> Progress(int kind, int count)
	{
		InitQuests();
		List<s2c_achievementdata> changed = new List<s2c_achievementdata>();
		foreach (s2c_achievementdata q in All()) {
			AchiData row = SingletonTable<AchiDataManager>.Instance.GetItem(q.id);
			if (row == null || q.state != 0 || int.Parse(row.finish.Split(',')[0]) != kind) continue;
			q.count += count;
			if (q.count >= Target(row.finish)) q.state = 1;
			changed.Add(q);
		}
		return changed;
	}

	IEnumerable<s2c_achievementdata> All()
	{
		foreach (s2c_achievementdata q in achievements.Values) yield return q;
		foreach (s2c_achievementdata q in tasks.Values) yield return q;
	}

	// The red-dot bits of the quests: 1 an achievement, 2 a daily task can be taken.
	public int QuestDots()
	{
		InitQuests();
		int dots = 0;
		foreach (s2c_achievementdata q in achievements.Values) if (q.state == 1) dots |= 1;
		foreach (s2c_achievementdata q in tasks.Values) if (q.state == 1) dots |= 2;
		return dots;
	}

	public s2c_updatetask TaskList()
	{
		InitQuests();
		return new s2c_updatetask { length = (uint)tasks.Count, data = new List<s2c_achievementdata>(tasks.Values).ToArray() };
	}

	public s2c_updateachievement AchievementList()
	{
		InitQuests();
		return new s2c_updateachievement { length = (uint)achievements.Count, data = new List<s2c_achievementdata>(achievements.Values).ToArray() };
	}

	// A reward cell "type,id,count" given to the player.
	public stReward GiveCell(string cell)
	{
		string[] f = cell.Split(',');
		stReward r = new stReward { type = int.Parse(f[0]), itemid = int.Parse(f[1]), itemnum = int.Parse(f[2]) };
		Give(r.type, r.itemid, r.itemnum);
		return r;
	}
}
