/// <summary>
/// Marks an open diamond or coin store panel; UIROOT and BusDetail hold back while one is open.
/// </summary>
public class GemsStorePanel : PopupPanel {
}
