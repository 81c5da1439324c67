/*
 * Pairs a colour with the ColorCategory that says where it is used; Serializable lets Unity
 * serialize it as a field.
 */
using UnityEngine;

[System.Serializable]
public class UIColor {
    // --- Variables --- //
    public ColorCategory Category;                                                                  // Where the colour is used
    public Color Color;                                                                             // Colour

    public UIColor(ColorCategory category, Color color) {
        Category = category;
        Color = color;
    }
}
