/*
 * Gathers user ids from each item's profile dictionary under key, skipping missing or empty ones.
 * It asks Unity's Social API to load those users and replaces the stored profiles when the
 * callback arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialUsersController
{
    private List<IUserProfile> userProfiles = new List<IUserProfile>();

    public void LoadUsers(IEnumerable<object> data)
    {
        var ids = new List<string>();
        foreach (var item in data)
        {
            var id = GetId(item as Dictionary<string, object>);
            if (!string.IsNullOrEmpty(id))
                ids.Add(id);
        }
        Social.LoadUsers(ids.ToArray(), OnUsersLoaded);
    }

    private void OnUsersLoaded(IEnumerable<IUserProfile> profiles)
    {
        userProfiles = profiles.ToList();
        Debug.Log(userProfiles.Count);
    }

    private string GetId(Dictionary<string, object> data)
    {
        // Expects each item to be a dictionary with a profile dictionary inside; a profile without
        // key yields null.
        var profile = data["profile"] as Dictionary<string, object>;
        return profile.ContainsKey("key") ? profile["key"].ToString() : null;
    }
}
