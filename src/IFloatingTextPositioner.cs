using UnityEngine;

public interface IFloatingTextPositioner
{
    /// <summary>
    /// Updates the position based on such things as number of texts already present or other criteria.
    /// If position, content or size is exceeding the available space return false to respawn the floating text.
    /// </summary>
    /// <param name="position"></param>
    /// <param name="content"></param>
    /// <param name="size"></param>
    /// <returns>True, if it shouldn't get respawn</returns>
    bool GetPosition(ref Vector2 position, GUIContent content, Vector2 size);
}
