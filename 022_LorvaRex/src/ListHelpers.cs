/// <summary>
/// Reports whether a list holds at least one element, throwing ArgumentNullException rather than
/// returning false when the list is null.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal static class ListHelpers {
    internal static bool HasItems<T>(System.Collections.Generic.List<T> list) {
        if (list == null) {
            throw new System.ArgumentNullException();
        }
        return list.Count != 0;
    }
}
