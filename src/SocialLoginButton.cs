/*
 * On click, opens achievements or starts a social login depending on openAchievements, and can
 * hide itself at Start when the player is already logged in.
 */
using UnityEngine;


public class SocialLoginButton : MonoBehaviour 
{
	public bool openAchievements;
    public bool hideIfLogined;

    void Start()
    {
        if (hideIfLogined && SocialPlayer.IsLogined)
        {
            gameObject.SetActive(false);
        }
    }
	
	void OnClick() 
	{
		if (openAchievements) {
			SocialPlayer.OpenAchievements();
		} else {
            SocialPlayer.Login();
		}
	}

}
