/*
 * Game-wide tuning values: starting rank and rank step, starting currency, revive and ad counts,
 * money and score multipliers for driving events, and camera distances. It also holds a few
 * mutable static settings. controllType wraps a private backing field and raises
 * ControlTypeChanged on every assignment, even when the value is the same. GameCameraSettings,
 * RECORDREPLAY and HDAndroid are plain public static fields that any code can overwrite.
 */
using System;

namespace Constants
{
       public static class Default
       {
              public const int RANK_START = 122;
              public const int RANK_STEP = 17;

              public const int ADD_GOLD = 1500;
              public const int GOLD = 500;
              public const int CASH = 0;
              public const int REVIVE_COUNT = 3;
              public const string PLAYER_NAME = "Player";

              public const int SHOW_ADS_COUNT = 5;
              public const int BOOSTER_COST = 4000;
              public const int VIP_EXTRA_MONEY = 40000;
              public const int CHEATER_MAX_MONEY = 10000000;
              public const int CHEATER_MAX_PREMIUM = 10000;

              public const int COMBO_MULTIPLIER_MONEY = 2;
              public const int NEAR_MISS_MONEY = 5;
              public const int DISTANCE_MULTIPLIER_MONEY = 20;
              public const int TIME_ON_LANE_MULTIPLIER_MONEY = 10;
              public const int MAXCOMBO_MONEY = 45;

              public const int DISTANCE_SCORE_MULTIPLIER = 15;
              public const int TIME_OVER_N_SCORE_MULTIPLIER = 25;
              public const int TIME_ON_LANE_SCORE_MULTIPLIER = 15;
              public const int NEAR_MISS_SCORE_MULTIPLIER = 5;
              public const float FUEL_USAGE_FACTOR = 1f;
              public const float DISTANCE_MULTIPLIER = 0.1f;
              public const float TIME_OVER_N_MULTIPLIER = 0.1f;
              public const float NEARMISS_DISTANCE = 1.0f;
              public const float SPEED_OVER_N = 1.1f;

              public const int REVIVE_COST = 500;
              public const int MIN_RATE_COST = 25000;

              /// <summary>
              /// Static field, not a constant, so it can be changed at runtime; it starts at NEAR.
              /// </summary>
              public static CameraType GameCameraSettings = CameraType.NEAR;
              
              /// <summary>
              /// The far and near pairs hold identical distance and height values.
              /// </summary>
              public const float cameraFarDistance = 11.3f;
              public const float cameraFarHeight = 5.55f;
                
              public const float cameraNearDistance = 11.3f;
              public const float cameraNearHeight = 5.55f;

              /// <summary>
              /// The setter stores the value before raising the event, so handlers that read
              /// controllType see the new value.
              /// </summary>
              public static ControllType controllType
              {
                     get { return Default.controlType; }
                     set
                     {
                            controlType = value;
                            Default.ControlTypeChanged.CallCallback(value);
                     }
              }

              /// <summary>
              /// This is a static event: it keeps references to its handlers for the life of the
              /// app unless they unsubscribe.
              /// </summary>
              public static event Action<ControllType> ControlTypeChanged;

              /// <summary>
              /// Backing field that holds the enum's zero value until first assigned.
              /// </summary>
              private static ControllType controlType;

              public static bool RECORDREPLAY;

              public static bool HDAndroid; 
       }
}
