// Stands in for Chromatica Studio's (asset store) split-screen preview; its value is the first part of the pass index.
public enum LUTSplit
{
    None = 0,
    Horizontal = 1,
    Vertical = 2
}
