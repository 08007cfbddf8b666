/*
 * Declares a fixed set of public static string fields, each holding the same text as its own name,
 * for code elsewhere to use as event identifiers. They are not const or readonly, so any code can
 * reassign them.
 */
using UnityEngine;

public class ReyuneventId
{

	public static  string taskparticipation="taskparticipation";
	public static  string activityparticipation="activityparticipation";
	public static  string strengthenpartici="strengthenpartici";
	public static  string decoratepartici="decoratepartici";
	public static  string pvppartici="pvppartici";
	public static  string battleguidestep="battleguidestep";
	public static  string battlestartguide="battlestartguide";
	public static  string battlefinishguide="battlefinishguide";
	public static  string systemguidestep="systemguidestep";
	public static  string systemstartguide="systemstartguide";
	public static  string systemfinishguide="systemfinishguide";
}
