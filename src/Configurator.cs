/*
 * Scene component that holds the list of Configuration records and is found lazily as a singleton
 * through FindObjectOfType. CurrentConfiguration matches the running Android package name against
 * each bundleID. When nothing matches, a new record is appended, so reading CurrentConfiguration
 * can grow the list. ExecuteInEditMode makes the component run in the editor as well.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Configurator : MonoBehaviour
{
	public List<Configuration> configurations;

    private static Configurator instance;
    
    /// <summary>
    /// The first found instance is cached. While none exists in the scene, each access searches
    /// again and returns null.
    /// </summary>
    public static Configurator Instance { get { return instance ?? (instance = FindObjectOfType<Configurator>()); } }

	public Configuration CurrentConfiguration{ get{ return GetConfiguration(BundleUtilities.BundleIdentifier);} }

	public Configuration GetConfiguration(string bundleId)
	{
		foreach(Configuration configuration in configurations)
		{
			// Linear search: the first record with an equal bundleID wins.
			if(bundleId == configuration.bundleID)
				return configuration;
		}
		return CreateConfiguration(bundleId);
	}

	Configuration CreateConfiguration(string bundleId)
	{
		var configuration = new Configuration
			{
				bundleID = bundleId,
				platformConfigs = new List<PlatformConfiguration>()
			};

        // New records come with empty Android, WP8 and iPhone entries, so GetPlatformConfig finds
        // these without adding any.
        configuration.platformConfigs.Add(new PlatformConfiguration{platform = RuntimePlatform.Android});
        configuration.platformConfigs.Add(new PlatformConfiguration{platform = RuntimePlatform.WP8Player});
        configuration.platformConfigs.Add(new PlatformConfiguration{platform = RuntimePlatform.IPhonePlayer});

		// configurations must already be non-null, or this Add throws.
		configurations.Add(configuration);
		
		return configuration;
	}

    public PlatformConfiguration PlatformConfiguration { get { return CurrentConfiguration.GetPlatformConfig(UnityExtensions.platform); } }
}
