/*
 * Looks up the device's country by IP through the public ip-api.com JSON service, fetched with
 * Loom.Download. On success, the parsed dictionary fills a Country. On a download error, the
 * callback still receives a fresh Country with unset fields. Callers therefore check IsValid,
 * which holds only when the response status was "success".
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ObreDor.MiniJSON;

public class CountryUtils {

    public static void GetCountryInformation(Action<Country> callback)
    {
        Loom.Download("http://ip-api.com/json",null,result=> { 

            Country c = new Country();

            if(!result.HasError)
            {
                Dictionary<string, object> dict = Json.Deserialize(result.value) as Dictionary<string, object>;
                c.LoadFromDictionary(dict);
            }
            if(callback != null)
                callback(c);
        });
    }
}

public class Country : SerializableClass
{
    public string status;
    public string country;
    public string countryCode;
    public string city;
    /// <summary>
    /// An unset status gives false, so the fresh object from a failed download is invalid.
    /// </summary>
    public bool IsValid { get { return status == "success"; } }
}
