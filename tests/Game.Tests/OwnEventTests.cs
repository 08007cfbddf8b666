/*
 * Works through the shared Instance singletons of EventMgr and the UI dispatcher, so listeners
 * added here remain unless removed. The Engine collection keeps these tests from running in
 * parallel with other tests in that collection.
 */
using System.Collections.Generic;
using Xunit;

// Event dispatch: EventMgr queues pushed events and delivers them on its next Update; the UI
// dispatcher calls every listener of a key at once, in the order they were added.
[Collection("Engine")]
public class OwnEventTests
{
	[Fact]
	public void PushedEventsWaitForTheNextUpdate()
	{
		EventMgr events = EventMgr.Instance;
		int calls = 0;
		// The onLoad callback is kept in a variable so the same delegate can be unregistered
		// later.
		EventMgr.EventCallBack onLoad = o => calls++;
		events.RegisterEvent(EEventType.EEventType_LoadSceneCallBack, onLoad);

		events.PushEvent(EEventType.EEventType_LoadSceneCallBack);
		Assert.Equal(0, calls);
		events.Update();
		Assert.Equal(1, calls);
		// A second Update delivers nothing, because the pushed event was used up by the first one.
		events.Update();
		Assert.Equal(1, calls);

		events.UnRegisterEvent(EEventType.EEventType_LoadSceneCallBack, onLoad);
		events.PushEvent(EEventType.EEventType_LoadSceneCallBack);
		events.Update();
		Assert.Equal(1, calls);
	}

	[Fact]
	public void TimedEventsRunOnceTheirDelayHasPassed()
	{
		List<object> got = new List<object>();
		// Each callback records the argument it was pushed with, so got shows which timed events
		// ran.
		EventMgr.Instance.PushTimeEvent(o => got.Add(o), "now", 0);
		EventMgr.Instance.PushTimeEvent(o => got.Add(o), "later", 1000);
		EventMgr.Instance.Update();
		EventMgr.Instance.Update();
		Assert.Equal(new object[] { "now" }, got);
	}

	[Fact]
	public void DispatchCallsTheKeysListenersInOrder()
	{
		DispatcherBase<UIDispatcher, object[], string> ui = DispatcherBase<UIDispatcher, object[], string>.Instance;
		List<string> got = new List<string>();
		// The handlers are held in variables so RemoveEventListener gets the same delegate
		// instance that was added.
		DispatcherBase<UIDispatcher, object[], string>.OnActionHandler first = p => got.Add("first");
		DispatcherBase<UIDispatcher, object[], string>.OnActionHandler second = p => got.Add("second");
		ui.AddEventLisntener("OwnTest_Btn", first);
		ui.AddEventLisntener("OwnTest_Btn", second);
		ui.AddEventLisntener("OwnTest_Other", p => got.Add("other"));

		ui.Dispatch("OwnTest_Btn");
		Assert.Equal(new[] { "first", "second" }, got);

		got.Clear();
		ui.RemoveEventListener("OwnTest_Btn", first);
		ui.Dispatch("OwnTest_Btn");
		// Dispatching a key with no listeners adds nothing to got and does not throw.
		ui.Dispatch("OwnTest_Nobody");
		Assert.Equal(new[] { "second" }, got);
	}
}
