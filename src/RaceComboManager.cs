/*
 * Unlocks race boosters after a fully watched video and doubles the shared race bonuses for each
 * unlocked booster.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RaceComboManager : MonoBehaviour
{
    public SelectBooster[] boosters;

    public void Start()
    {
        foreach (var booster in boosters)
        {
            booster.OnClicked += BoosterClicked;
        }
    }

    void OnDestroy()
    {
        foreach (var booster in boosters)
        {
            booster.OnClicked -= BoosterClicked; ;
        }
    }

    public void InitBoughtCombos()
    {
        foreach(var booster in boosters)
        {
            if (booster.State)
            {
                // This multiplies the static combos in place, so calling it twice with a Fuel
                // booster active turns a fuelBonus of 1 into 2, then 4.
                Race.raceCombos.Multiply(booster.type, 2);
            }
        }
    }

    private void BoosterClicked(SelectBooster booster)
    {
        VideoManager.ShowVideo((result) =>
        {
            // Only a finished video unlocks the booster; any other result changes nothing.
            if (result == ShowResult.Finished)
            booster.State = true;
        });
        
    }
}
