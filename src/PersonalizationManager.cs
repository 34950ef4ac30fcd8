/*
 * Builds a JSON description of the player (name, cash and number of owned cars) from a PlayerInfo
 * and the global inventory.
 */
using ObreDor.MiniJSON;
using System.Collections.Generic;

public class PersonalizationManager
{
    public bool haveCloudInformation = false;

    private readonly PlayerInfo playerInfo;

    public PersonalizationManager(PlayerInfo playerInfo)
    {
        // A null argument is replaced with a new PlayerInfo, so the field is never null.
        if(playerInfo == null)
        {
            playerInfo = new PlayerInfo();
        }
        this.playerInfo = playerInfo;
    }

    public string UserInformation
    {
        get
        {
            return Json.Serialize(UserDictionary);
        }
    }

    public Dictionary<string, object> UserDictionary
    {
        get
        {
            // A new dictionary is built on each read, so the values reflect the current state.
            var userDictionary = new Dictionary<string, object>();
            userDictionary.Add("userName", playerInfo.PlayerName);
            userDictionary.Add("cash", playerInfo.Gold);
            userDictionary.Add("cars", DataModel.Inventory.boughtCars.Count);
            return userDictionary;
        }
    }
}
