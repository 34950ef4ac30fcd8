/*
 * Shows a popup with a title and description and hides it three seconds after the latest call;
 * Awake publishes the component through the static Instance.
 */
using TMPro;
using UnityEngine;

public class AchievementWindow : MonoBehaviourExt
{
    public static AchievementWindow Instance { get; private set; }

    public Showable achievementShowable;

    public TextMeshProUGUI titleLabel;

    public TextMeshProUGUI descriptionLabel;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowAchievement(string title, string description)
    {
        // A null or empty argument keeps that label's current text, so Test shows whatever the
        // labels already hold.
        if (!string.IsNullOrEmpty(title))
            titleLabel.text = title;

        if (!string.IsNullOrEmpty(description))
            descriptionLabel.text = description;

        achievementShowable.Show();

        // Hides 3 seconds after the latest show; an earlier show's timer is stopped.
        StopAllCoroutines();
        WaitAndCall(3f, () => achievementShowable.Hide());
    }

    [ContextMenu("Test")]
    void Test()
    {
        ShowAchievement(null, null);
    }
}
