/*
 * Checks sign-in, leaderboards and achievements. Final points and distance reach their boards only
 * after login, and login buttons hide once the player is signed in.
 */
using UnityEngine;
using Xunit;

public class SocialTests : TestBase
{
    [Fact]
    public void LoginButtonSignsInThenFinalResultsReachTheBoards()
    {
        // Before login, reported results reach no board.
        GameAnalyticsEvents.ReportFinalPoints(10);
        Assert.Empty(Social.ReportedScores);

        var login = new GameObject().AddComponent<SocialLoginButton>();
        login.hideIfLogined = true;
        Host.Step(0.02f);
        Assert.True(login.gameObject.activeSelf);
        login.SendMessage("OnClick");
        Assert.True(SocialPlayer.IsLogined);

        GameAnalyticsEvents.ReportFinalPoints(1200);
        GameAnalyticsEvents.ReportFinalDistance(7);
        // Points go to the score board and distance to the distance board, in that order.
        Assert.Equal(new[] { SocialPlayer.SCORE_BOARD, SocialPlayer.DISTANCE_BOARD }, Social.ReportedScores.ConvertAll(s => s.board));
        Assert.Equal(1200, Social.ReportedScores[0].score);

        new GameObject().AddComponent<SocialOpenLeaderboards>().SendMessage("OnClick");
        Assert.Equal(1, Social.LeaderboardUIShown);

        // With hideIfLogined on, a button made after login hides its object.
        var again = new GameObject().AddComponent<SocialLoginButton>();
        again.hideIfLogined = true;
        Host.Step(0.02f);
        Assert.False(again.gameObject.activeSelf);
    }

    [Fact]
    public void AchievementsSignInFirstWhenNeeded()
    {
        var b = new GameObject().AddComponent<SocialLoginButton>();
        b.openAchievements = true;
        // openAchievements signs in first and then opens the achievements UI; the open button
        // shows it a second time.
        b.SendMessage("OnClick");
        Assert.True(SocialPlayer.IsLogined);
        Assert.Equal(1, Social.AchievementsUIShown);
        new GameObject().AddComponent<SocialOpenAchievements>().SendMessage("OnClick");
        Assert.Equal(2, Social.AchievementsUIShown);
    }
}
