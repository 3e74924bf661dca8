/*
 * Signs in through the GPG_USER variable, fires three single rifle shots and checks that the total
 * is saved under ukupnometkova and reported as the leaderboard score, which the game writes to
 * console output. A second test stores a total without setting a user and expects no score on the
 * leaderboard.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sign-in and the leaderboard.</summary>
public class GplayTests : Igra
{
    /// <summary>
    /// Leaderboard lines in the console output start with this prefix and end with either the score
    /// or "no score".
    /// </summary>
    const string Tabla = "leaderboard YOUR_LEADERBOARD_ID: ";

    [Fact]
    public void SignInAndOutLabelTheButtonAndTheShotsFiredAreSavedAndReported()
    {
        Environment.SetEnvironmentVariable("GPG_USER", "Igrac");
        Pokreni();
        Igrac.Wait(1.5f);
        Assert.Equal("SIGN OUT \n Igrac", Tekst("GPlogin"));
        Assert.Equal("avatar", Nadji("btn_GPlogin").GetComponent<Image>().sprite.name);
        Izaberi(6);
        Igrac.Tap("dugme");
        Igrac.Drag("repetir", -300, 0);
        Igrac.Tap("kocnica");
        // Two taps on the safety leave the rifle in single fire, so each tap of the trigger below
        // fires one round.
        Igrac.Tap("kocnica");
        for (int i = 0; i < 3; i++)
        {
            Igrac.Tap("okidac");
            Igrac.Wait(0.3f);
        }
        Igrac.Key(KeyCode.Escape);
        Igrac.Send("GPlay", "showleaderboard");
        Assert.Contains(Tabla + 3, izlaz.ToString());
        Assert.Equal(3, PlayerPrefs.GetInt("ukupnometkova"));
        Igrac.Send("GPlay", "gps_login_logoff");
        Assert.Equal("SIGN IN", Tekst("GPlogin"));
    }

    [Fact]
    public void AScoreReportedWhileSignedOutIsNotKept()
    {
        Pokreni();
        // Seven shots are stored before the restart, yet the leaderboard still reports no score.
        PlayerPrefs.SetInt("ukupnometkova", 7);
        Restart();
        Igrac.Send("GPlay", "showleaderboard");
        Assert.Contains(Tabla + "no score", izlaz.ToString());
    }
}
