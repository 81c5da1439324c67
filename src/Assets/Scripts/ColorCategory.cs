/// <summary>
/// Kinds of place where a UI colour is used, paired with colours in UIColor.
/// </summary>
public enum ColorCategory {
    BACKGROUND,
    BUTTON,
    PANEL,
    TEXT,
    TEXT_HIGHLIGHT,
    DANGER,
    WARNING,
    INFO,
    SUCCESS
}
