// Stands in for Chromatica Studio's (asset store) LUT mode: one LUT, or a second one blended in by depth.
public enum LUTMode
{
    Standard,
    Dual
}
