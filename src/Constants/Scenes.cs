/*
 * Scene name constants, plus checks against Application.loadedLevelName, the legacy API that
 * returns the active scene's name.
 */
namespace Constants
{
       using UnityEngine;

       public static class Scenes
       {
              public const string LOADING = "Loading";
              public const string CAR_SHOP = "carShop";
              public const string MENU = "StartMenu";
              public const string MAP_MENU = "MapMenu";
              public const string CITY_DAY = "City_DAY";
              public const string LOBBY = "Lobby";

              public static bool IsInCarShop()
              {
                     // Exact, case-sensitive comparison with "carShop".
                     return Application.loadedLevelName == CAR_SHOP;
              }

              public static bool IsNightScene()
              {
                     // Lowercases the name first, so "City_NIGHT" and "city_night" both match. Any
                     // name containing "_night" anywhere counts.
                     return Application.loadedLevelName.ToLower().Contains("_night");
              }


       }
}
