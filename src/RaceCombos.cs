/*
 * Holds four race multipliers, each starting at 1, that Race applies to points, gold, health and
 * fuel; boosters scale them through Multiply.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class RaceCombos : SerializableClass
{
    public float pointsBonus = 1;
    public float goldBonus = 1;
    public float healthBonus = 1;
    public float fuelBonus = 1;

    public void Multiply(BoosterType type, float bonus = 2)
    {
        // Each call multiplies, so repeated calls compound: two calls with bonus 2 give 4.
        switch (type)
        {
            case BoosterType.Fuel:
                fuelBonus *= bonus;
                break;
            case BoosterType.Health:
                healthBonus *= bonus;
                break;
            case BoosterType.Money:
                goldBonus *= bonus;
                break;
            case BoosterType.Scores:
                pointsBonus *= bonus;
                break;
            // Booster types not listed above leave every multiplier unchanged.
            default:
                break;
        }
    }

    public RaceCombos Clone()
    {
        // Returns a new instance with the same four values, so changes to the copy leave this one
        // alone.
        return new RaceCombos() 
        { 
            fuelBonus = fuelBonus,
            goldBonus = goldBonus,
            healthBonus = healthBonus,
            pointsBonus = pointsBonus
        };
    }
}
