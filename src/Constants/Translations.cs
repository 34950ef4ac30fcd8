/*
 * Localization keys for stat labels, garage tab buttons and extras, plus a mapping from
 * BuyableItemType to its tab button key. Most values are key-style names. BOOSTER_COST instead
 * holds a short literal price text. KeyForItemType covers exactly five item types and throws for
 * any other value.
 */
using UnityEngine;

namespace Constants
{
       public static class Translations
       {

              /// <summary>
              /// Several constant names differ from their values: DISTANCE_OVER_N is
              /// "TimeSpeedStatKey", COINS is "GoldStatKey" and CAR_BONUS is "PrestigeStatKey".
              /// Search by value when tracing a key.
              /// </summary>
              public const string SCORE = "ScoreStatKey";
              public const string DISTANCE = "DistanceStatKey";
              public const string DISTANCE_OVER_N = "TimeSpeedStatKey";
              public const string COINS = "GoldStatKey";
              public const string NEAR_MISS = "NearmissStatKey";
              public const string CAR_BONUS = "PrestigeStatKey";
              public const string ONCOMING_LINE = "OncomingLaneStatKey";
              public const string COMBO_KEY = "COMBOKey";

              /// <summary>
              /// The constant VYNIL is spelled as the enum member BuyableItemType.Vynil, while its
              /// value is "VinylButtonKey".
              /// </summary>
              public const string DISK = "DisksButtonKey";
              public const string VYNIL = "VinylButtonKey";
              public const string CAR = "CarButtonKey";
              public const string COLOR = "PaintButtonKey";
              public const string UPGRADE = "UpgradeButtonKey";

              public const string EXTRA_POINTS = "ExtraPointsKey";
              public const string EXTRA_GOLD = "ExtraGoldKey";

              public const string TRASSA_COST = "TrassaKey";
              public const string BOOSTER_COST = "7$";
              

              /// <summary>
              /// Maps each of the five garage item types to its button key. For example,
              /// BuyableItemType.Color returns "PaintButtonKey".
              /// </summary>
              public static string KeyForItemType(BuyableItemType item)
              {
                     switch (item)
                     {
                            case BuyableItemType.Car:
                                   return CAR;
                            case BuyableItemType.Color:
                                   return COLOR;
                            case BuyableItemType.Disk:
                                   return DISK;
                            case BuyableItemType.Upgrade:
                                   return UPGRADE;
                            case BuyableItemType.Vynil:
                                   return VYNIL;
                            default:
                                   // Any other enum value throws a plain System.Exception, so
                                   // callers must pass only these five types.
                                   throw new System.Exception("Unknown type");

                     }
              }

              

             


       }

}
