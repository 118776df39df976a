/*
 * A line of text over the game for a while, such as damage taken or loot gathered. Show makes one
 * with a named GUI style; each OnGUI asks the positioner where to draw it, and the text destroys
 * itself once the positioner returns false.
 */
using UnityEngine;

public class FloatingText : MonoBehaviour
{
    private GUIContent _content;
    private string _styleName;
    private IFloatingTextPositioner _positioner;

    public static FloatingText Show(string text, string style, IFloatingTextPositioner positioner)
    {
        var floatingText = new GameObject("Floating Text").AddComponent<FloatingText>();
        floatingText._content = new GUIContent(text);
        floatingText._styleName = style;
        floatingText._positioner = positioner;
        return floatingText;
    }

    public void OnGUI()
    {
        var style = GUI.skin.GetStyle(_styleName);
        var size = style.CalcSize(_content);
        var position = new Vector2();

        if (!_positioner.GetPosition(ref position, _content, size))
        {
            Destroy(gameObject);
            return;
        }

        GUI.Label(new Rect(position.x, position.y, size.x, size.y), _content, style);
    }
}
