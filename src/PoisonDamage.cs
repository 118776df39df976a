/*
 * Applies poison as damage ticks spaced by an interval. ActivatePoisonDamage starts or restarts
 * the run. Update deals the ticks and stops on the player's StopPoison flag, on death, or after
 * the last tick. Each tick goes through Player.TakeDamage, and the flasher shows the effect for
 * the whole run.
 */
using UnityEngine;

public class PoisonDamage : MonoBehaviour
{
    public bool PoisonActive;
    public Player player;
    public ColorFlasher flasher;
    int _Damage;
    int _TickAmount;
    int _TicksDealt;
    float _Interval;
    float _Timer;

    void Start ()
    {
        PoisonActive = false;
	}
	
	void Update ()
    {
        if (PoisonActive == false)
            return;

        // StopPoison is checked before every tick, so setting it ends the poison immediately and
        // turns off the effect.
        if (player.StopPoison)
        {
            InterruptPoisonDamage();
            return;
        }

        else if (_TicksDealt <= _TickAmount)
        {
            _Timer -= Time.deltaTime;

            if(_Timer <= 0)
            {
                // Flagged just before the damage call, so the player can handle this hit's audio
                // as poison.
                player.NextAudioIsPoison = true;
                player.TakeDamage(_Damage, gameObject);

                ///Unnecessary code used to make sure the players corpse falls as it should, or that the poison icon turns off correctly
                ///   in the event of death.
                if (player.IsDead)
                    PoisonActive = false;

                // The counter starts at 0 and ticking continues while it is at most _TickAmount. A
                // tick amount of 3 therefore deals 4 ticks.
                _TicksDealt++;
                _Timer = _Interval;
            }
        }   

        else if(_TicksDealt > _TickAmount)
        {
            PoisonActive = false;
            flasher.StopPoisonEffect();
        }

	}

    public void ActivatePoisonDamage(int damage, float interval, int tickamount)
    {
        PoisonActive = true;
        // Clearing the stop flag keeps an earlier stop from cancelling this new run. Calling again
        // during a run restarts the count.
        player.StopPoison = false;
        flasher.StartPoisonEffect();

        _Damage = damage;
        _Interval = interval;
        _TickAmount = tickamount;
        // The first tick lands one full interval after activation, not at once.
        _Timer = interval;
        _TicksDealt = 0;
    }

    public void InterruptPoisonDamage()
    {
        PoisonActive = false;
        flasher.StopPoisonEffect();
    }

}
