/*
 * The player's on-screen controls. Holding left or right moves the player that way and letting go
 * stops them; jump and attack act when pressed. At Start the control images take the
 * CONTROLOPACITY preference (0 to 255, set in the options menu) as their alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchControls : MonoBehaviour
{
    public Player Player;
    public Image[] Controls;

    public void Start()
    {
        float alpha = PlayerPrefs.GetInt("CONTROLOPACITY") / 255f;

        foreach (var control in Controls)
            control.color = new Color(control.color.r, control.color.g, control.color.b, alpha);
    }

    public void LeftPressed()
    {
        Player.MoveLeft();
    }

    public void RightPressed()
    {
        Player.MoveRight();
    }

    public void MoveReleased()
    {
        Player.NoMovement();
    }

    public void JumpPressed()
    {
        Player.PlayerJump();
    }

    public void AttackPressed()
    {
        Player.PreAttack();
    }
}
