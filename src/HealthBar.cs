/*
 * Scales a sprite bar to the player's health fraction and blends its colour to match.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    public Player Player;
    public Transform ForegroundSprite;
    public SpriteRenderer ForeGroundRenderer;

    public Color MaxHealthColor = new Color(255 / 255f, 63/255f, 63/255f);
    public Color MinHealthColor = new Color(64/255f, 137/255f, 255/255f);

    public void Update()
    {
        // Example: 50 of 100 gives 0.5, a half-width bar midway between the colours. Full health
        // (1) shows MinHealthColor.
        float healthFraction = (float)Player.Health / Player.MaxHealth;
        ForegroundSprite.localScale = new Vector3(healthFraction, 1, 1);
        ForeGroundRenderer.color = Color.Lerp(MaxHealthColor, MinHealthColor, healthFraction);
    }
}
