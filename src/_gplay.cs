/*
 * Signs the player into Google Play Games and keeps the sign-in button's label and avatar in step
 * with that state. OnEnable activates the platform, loads the stored total, reports it, and tries
 * to authenticate after one second. gps_drawGraphic sets the button text by auth state and starts
 * KeepCheckingAvatar, which polls for the profile image. UpdateScore reports the static total
 * outside the editor and stores it in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;


public class _gplay : MonoBehaviour
{

    public static int ukupnometkova;

    void OnEnable()
    {
        PlayGamesPlatform.Activate();
        ukupnometkova = PlayerPrefs.GetInt("ukupnometkova");
        StartCoroutine(Pocetna_podesavanja());
        UpdateScore();
    }

    private IEnumerator Pocetna_podesavanja()
    {
        yield return new WaitForSeconds(1.0f);

      // The callback ignores success, so the button is redrawn whether sign-in worked or not.
      Social.localUser.Authenticate((bool success) => {

               gps_drawGraphic();

                    });






    }

    public void gps_login_logoff()
    {
        // Acts as a toggle: signed in means sign out; otherwise start authentication.
        if (Social.localUser.authenticated)
        {
            var s = (PlayGamesPlatform)Social.Active;
            s.SignOut();

        }
        else
        {

            Social.localUser.Authenticate((bool success) =>
            {
                gps_drawGraphic();
            });

        }
        // Redraws at once, before the asynchronous authentication callback can fire.
        gps_drawGraphic();
    }


    private void gps_drawGraphic()
    {

        if (Social.localUser.authenticated)
        {

            try
            {

                // The label lives on the button's first child; the empty catch leaves things
                // unchanged when the button is absent.
                GameObject.Find("btn_GPlogin").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text =
"SIGN OUT \n " + Social.localUser.userName;
            }
            catch { }
        }
        else
        {

            try
            {

                GameObject.Find("btn_GPlogin").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "SIGN IN";
            }
            catch { }



        }




        StartCoroutine(KeepCheckingAvatar());

    }




    private IEnumerator KeepCheckingAvatar()
    {
        // At 10 seconds and 0.5 seconds per attempt, this makes up to 20 checks before giving up.
        float secondsOfTrying = 10.0f;
        float secondsPerAttempt = 0.5f;

        while (secondsOfTrying > 0)
        {
            if (Social.localUser.image != null)
            {
                GameObject loginButton = GameObject.Find("btn_GPlogin");
                if (loginButton != null)
                {
                    // The sprite covers the whole avatar image and uses a centred pivot.
                    loginButton.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Social.localUser.image, new Rect(0, 0, Social.localUser.image.width, Social.localUser.image.height), new Vector2(0.5f, 0.5f));

                }
                break;
            }

            secondsOfTrying -= secondsPerAttempt;
            yield return new WaitForSeconds(secondsPerAttempt);
        }
    }






    void showleaderboard()
    {
        if (!Application.isEditor)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
            Debug.Log("gps_showLeaderboard");
        }
    }

    public static void UpdateScore()
    {
        Debug.Log("UpdateScore");

        if (!Application.isEditor)
        {
            Social.ReportScore(ukupnometkova, "YOUR_LEADERBOARD_ID"                , (bool success) =>                 {                });
        }

        // The total is saved locally whether or not the report succeeds.
        PlayerPrefs.SetInt("ukupnometkova", ukupnometkova);

    }
}
