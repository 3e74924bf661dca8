using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sign-in and the leaderboard.</summary>
public class GplayTests : Igra
{
    const string Tabla = "leaderboard YOUR_LEADERBOARD_ID: ";

    [Fact]
    public void SignInAndOutLabelTheButtonAndTheSavedTotalIsReported()
    {
        Environment.SetEnvironmentVariable("GPG_USER", "Igrac");
        Pokreni();
        Igrac.Wait(1.5f);
        Assert.Equal("SIGN OUT \n Igrac", Tekst("GPlogin"));
        Assert.Equal("avatar", Nadji("btn_GPlogin").GetComponent<Image>().sprite.name);
        PlayerPrefs.SetInt("ukupnometkova", 7);
        Restart();
        Igrac.Send("GPlay", "showleaderboard");
        Assert.Contains(Tabla + 7, izlaz.ToString());
        Igrac.Send("GPlay", "gps_login_logoff");
        Assert.Equal("SIGN IN", Tekst("GPlogin"));
    }

    [Fact]
    public void AScoreReportedWhileSignedOutIsNotKept()
    {
        Pokreni();
        PlayerPrefs.SetInt("ukupnometkova", 7);
        Restart();
        Igrac.Send("GPlay", "showleaderboard");
        Assert.Contains(Tabla + "no score", izlaz.ToString());
    }
}
