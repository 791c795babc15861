using System;
using UnityEngine;
public enum IronSourceBannerSize 
{ 
    /// <summary>
    /// Numbering starts at 1, so 0 names no size; values run from BANNER at 1 to SMART_BANNER at 5.
    /// </summary>
    BANNER = 1,
    LARGE_BANNER,
    RECTANGLE_BANNER,
    /// <summary>
    /// Obsolete but still declared, so it keeps 4 and SMART_BANNER stays at 5.
    /// </summary>
    [ Obsolete ]
    TABLET_BANNER,
    SMART_BANNER,
}

public enum IronSourceBannerPosition 
{ 
    TOP = 1,
    BOTTOM = 2,
}
