using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Asset reference counting (AssetInfoMgr with AssetInfo): an asset is loaded once per name, each
// delivery takes a reference, each DeleteAssetBundle gives one back, and once none is left it is
// freed, so the next request loads it again.
[Collection("Engine")]
public class OwnAssetTests
{
	[Fact]
	public void AnAssetStaysWhileReferencedAndIsFreedAfter()
	{
		// The boot scene's CommScript, with the effect bundle already prepared.
		string bundleFile = Path.GetTempFileName();
		AssetLoader loader = new GameObject("CommScript").AddComponent<AssetLoader>();
		loader._FullAssetBundles[EAssetType.EAssetType_Effect] = AssetBundle.LoadFromFile(bundleFile);
		typeof(AssetInfoMgr).GetField("s_Insance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		AssetInfoMgr assets = AssetInfoMgr.Instance;

		List<(Object, int)> got = new List<(Object, int)>();
		LoadAssetCallBack deliver = (asset, param) => got.Add((asset, param.iParam));

		assets.LoadAsset(EAssetType.EAssetType_Effect, "effect_boom", deliver, new ParamData(1));
		assets.LoadAsset(EAssetType.EAssetType_Effect, "effect_boom", deliver, new ParamData(2));
		Assert.Empty(got);
		// Delivered from Update, one request a frame at most for a name just loaded.
		assets.Update();
		assets.Update();
		Assert.Equal(2, got.Count);
		Object first = got[0].Item1;
		Assert.Equal(("effect_boom", 1, 2), (first.name, got[0].Item2, got[1].Item2));
		Assert.Same(first, got[1].Item1);

		// One of the two references given back: the asset is kept.
		assets.DeleteAssetBundle("effect_boom", true);
		assets.Update();
		assets.LoadAsset(EAssetType.EAssetType_Effect, "effect_boom", deliver, new ParamData(3));
		assets.Update();
		Assert.Same(first, got[2].Item1);

		// Both remaining references given back: freed, and the next request loads it anew.
		assets.DeleteAssetBundle("effect_boom", true);
		assets.DeleteAssetBundle("effect_boom", true);
		assets.Update();
		assets.LoadAsset(EAssetType.EAssetType_Effect, "effect_boom", deliver, new ParamData(4));
		assets.Update();
		Assert.Equal(4, got[3].Item2);
		Assert.NotSame(first, got[3].Item1);
		File.Delete(bundleFile);
	}
}
