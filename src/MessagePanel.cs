/// <summary>
/// A plain message popup; the back key closes it before changing page.
/// </summary>
public class MessagePanel : PopupPanel {
}
