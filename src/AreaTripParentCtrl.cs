using System.Collections.Generic;

/// <summary>
/// The ice layers that are on the battle map now; each adds itself on start and goes on destroy.
/// </summary>
public class AreaTripParentCtrl
{
    public static AreaTripParentCtrl Insance = new AreaTripParentCtrl();

    public List<IceLayerEntity> iceLayerLst = new List<IceLayerEntity>();
}
