using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, each through its scene as example/ builds it.
public class JobsTest
{
    /// <summary>
    /// Game() deletes the saved prefs file, so there is no stored login; EndsWith also asserts that
    /// nothing is printed after the login scene.
    /// </summary>
    [Fact]
    public void Start_WithoutSavedLogin_ShowsLogin()
    {
        Assert.EndsWith("[login]" + Environment.NewLine, new Game().Start);
    }

    /// <summary>
    /// NewPlayer leaves the login in the prefs file, and savedLogin: true keeps that file, so
    /// start-up logs in again by itself; config.user_data holds whoever logged in last, which must
    /// be that same player.
    /// </summary>
    [Fact]
    public void Start_WithSavedLogin_LogsInAgainToMain()
    {
        Game player = Game.NewPlayer();
        Assert.Contains("[main]", new Game(savedLogin: true).Start);
        Assert.Equal(player.Phone, config.user_data.mobile);
    }

    [Fact]
    public void LogIn_ChecksFieldsAndPassword_AndKeepsTheLogin()
    {
        // Only the user name is typed, so the empty password alone must raise the popup.
        Assert.Contains("login.pop_msg: Enter User ID And Password", new Game().Do("type username x", "click login_btn"));
        Game player = Game.NewPlayer();
        Assert.Contains("[main]", player.Main);
        // NewPlayer logged in by phone; the next logins use the user id, asserting that either
        // identifier is accepted.
        string id = config.user_data.user_id;
        Assert.Contains("Invalid UserName or Password", Game.LogIn(id, "wrong").Main);
        Assert.Contains("[main]", Game.LogIn(id).Main);
        // The saved phone is the player's phone even though this login used the user id.
        Assert.Equal(1, PlayerPrefs.GetInt("login", 0));
        Assert.Equal(player.Phone, PlayerPrefs.GetString("phone"));
        config.Gamedata_Url = config.base_url + "bulksms.php"; // game data that doesn't parse: the SMS gateway answers "OK"
        try
        {
            // EndsWith asserts that the network-error popup is the last thing printed, so no scene
            // follows a failed game-data parse.
            Assert.EndsWith("database.pop_msg: Network Error" + Environment.NewLine + "shown: database.pop_up" + Environment.NewLine,
                Game.LogIn(id).Main);
        }
        finally
        {
            // config is static, so the game-data URL must be put back or every later login would
            // fail the same way.
            config.Gamedata_Url = config.base_url + "dynamicdata.php";
        }
    }

    [Fact]
    public void SignUp_ChecksFields_AndRefusesAUsedPhone()
    {
        Game game = new Game();
        // cross_pop closes the popup before the second attempt; the same game keeps its scene and
        // fields between Do calls.
        Assert.Contains("sign_up.pop_text: All Fields are Required", game.Do("click sign_up", "click registeradd"));
        Assert.Contains("sign_up.pop_text: Password not Match",
            game.Do("click cross_pop", "type nametxt A", "type mobile 1", "type password a", "type confirm_password b", "type email a@b", "click registeradd"));
        string phone = Game.NewPlayer().Phone;
        string used = new Game().Do("click sign_up", "type nametxt A", "type mobile " + phone, "type password a", "type confirm_password a", "type email a@b",
            "click registeradd", "click cross_pop");
        Assert.Contains("sign_up.pop_text: Mobile Number Already Registered", used);
        // A refused sign-up must not return to the login scene.
        Assert.DoesNotContain("[login]", used);
    }

    [Fact]
    public void ResetPassword_ChecksFields()
    {
        Game game = new Game();
        Assert.Contains("otp.pop_text: Enter Mobile Number", game.Do("click reset", "click send_otp"));
        // The OTP step is reached here without any code having been sent, so the typed 1 must be
        // rejected.
        Assert.Contains("otp.invalid_otp", game.Do("type otp_input 1", "click done_btn"));
        Assert.Contains("otp.pop_text: Password not Match", game.Do("type new_password a", "type confirm_password b", "click chng_pass"));
    }

    [Fact]
    public void ResetPassword_SendsTheOtpBySms_AndTheNewPasswordLogsIn()
    {
        string phone = Game.NewPlayer().Phone;
        Game game = new Game();
        // cross_pop clears this popup before the real phone is tried.
        Assert.Contains("otp.pop_text: Mobile Number Not Registered", game.Do("click reset", "type mobile 1", "click send_otp"));
        string sent = game.Do("click cross_pop", "type mobile " + phone, "click send_otp");
        Assert.Contains("SMS gateway: to " + phone, sent);
        Assert.Contains("shown: otp.done, otp.otp_in", sent);
        string code = Regex.Match(sent, @"\(OTP\) is-(\d+)").Groups[1].Value;
        Assert.Contains("otp.new_p", game.Do("type otp_input " + code, "click done_btn"));
        Assert.Contains("otp.confirm", game.Do("type new_password np", "type confirm_password np", "click chng_pass"));
        // Closing after the password change returns to login, and the new password must then work.
        Assert.Contains("[login]", game.Do("click close"));
        Assert.Contains("[main]", Game.LogIn(phone, "np").Main);
    }

    [Fact]
    public void Main_ShowsTheServersCoins()
    {
        Game player = Game.NewPlayer();
        // A new player starts with 50 Coin and 100 win_coin as sent by the server.
        Assert.Contains("coin_details.Coin: 50", player.Main);
        Assert.Contains("coin_details.win_coin: 100", player.Main);
        Assert.Contains("coin_details.UserName: Player", player.Main);
    }

    [Fact]
    public void Profile_ShowsAndSavesThePlayer()
    {
        Game player = Game.NewPlayer();
        string profile = player.Do("click profile");
        Assert.Contains("user.mobile: " + player.Phone, profile);
        // The shown referral code is CC followed by the user id of the player just logged in.
        Assert.Contains("user.code: CC" + config.user_data.user_id, profile);
        // Without clicking edit, typing leaves the name as Player, so the field stays read-only
        // until edit.
        Assert.Contains("user.UserName: Player", player.Do("type UserName Asha K"));
        Assert.Contains("user.pop_text: Profile Updated", player.Do("click edit", "type UserName New Name", "click save"));
        Assert.Contains("user.UserName: New Name", player.Do("click cross_pop"));
        // A fresh login shows the new name, so the save reached the server rather than just the
        // screen.
        Assert.Contains("user.UserName: New Name", Game.LogIn(player.Phone).Do("click profile"));
        // "type email" with no text empties the field, which the save must refuse.
        Assert.Contains("user.pop_text: All Fields are Required", player.Do("click edit", "type email", "click save"));
    }

    [Fact]
    public void GameHistory_WithoutMatches_SaysSo_AndClosingGoesToProfile()
    {
        Game player = Game.NewPlayer();
        Assert.Contains("game_hist2.pop_msg: No Game History Available", player.Do("click profile", "click game_history"));
        // Closing the history goes back to the profile scene, not to main.
        Assert.Contains("[user]", player.Do("click game_hist2.btn_pop_up_close"));
    }

    [Fact]
    public void Wallet_ShowsCoins_AndBackFollowsBackStatus()
    {
        Game player = Game.NewPlayer();
        Assert.Contains("pkt_btn.win_coin: 100", player.Do("click pkt"));
        // Each back returns to the screen that opened the history: from purcahse to pkt, from
        // buy_coin_hist to web and from coin_out_hist to coin_out.
        Assert.Contains("[pkt]", player.Do("click purcahse", "click back"));
        Assert.Contains("[web]", player.Do("click web", "click buy_coin_hist", "click back"));
        Assert.Contains("[coin_out]", player.Do("click back1", "click outcoin", "click coin_out_hist", "click back"));
    }

    [Fact]
    public void Withdraw_ChecksTheCoins_AndAddsAPendingRow()
    {
        Game player = Game.NewPlayer();
        string form = player.Do("click pkt", "click outcoin");
        Assert.Contains("coin_out.t1: Paytm Number", form);
        Assert.Contains("coin_out.t21: Account Number", form);
        Assert.Contains("Please Fill all Details", player.Do("click done1"));
        // Worked check: 101 exceeds the 100 win coins, so the Paytm form (done1) refuses it.
        Assert.Contains("You don't have Enough Coin", player.Do("type out_1 9", "type coin 101", "click done1"));
        // The bank form (done2) refuses 60 as below the 100 minimum.
        Assert.Contains("Minimum Coin Out is 100", player.Do("type out_2_1 1", "type out_2_2 2", "type out_2_3 3", "type out_2_4 4", "type coin 60", "click done2"));
        // The same 60 through the Paytm form is accepted, so the minimum is not applied there: 100
        // - 60 leaves 40 win coins.
        string done = player.Do("type coin 60", "click done1");
        Assert.Contains("coin_out.pop_text: Withdrawal Request Sent", done);
        Assert.Contains("coin_out.WinCoin: Win Coin : 40", done);
        // The history row is date and time, the amount 60 and Pending.
        Assert.Matches(@"row: [\d- :]+ \| 60 \| Pending", player.Do("click coin_out_hist"));
    }

    [Fact]
    public void BuyCoins_ChecksTheLimit_AndLeavesAnUnpaidRequest()
    {
        Game player = Game.NewPlayer();
        Assert.Contains("web.pop_text: Minimum Buy Coin Amount is 100", player.Do("click pkt", "click web", "type coin 99", "click web.done"));
        // 150 passes the 100 minimum, and the payment page is shown in a web view instead of coins
        // being added.
        Assert.Contains("web view: <html><body>Payment of 150 coins for Player", player.Do("type coin 150", "click web.done"));
        Assert.Matches(@"row: [\d- :]+ \| 150 \| Pending", player.Do("click buy_coin_hist"));
        // Coin is still 50 because the request was never paid.
        Assert.Contains("pkt_btn.Coin: 50", player.Do("click back", "click back1"));
    }

    [Fact]
    public void ReferAndEarn_SharesTheCode_AndShowsWhoSignedUpWithIt()
    {
        Game player = Game.NewPlayer();
        string code = config.user_data.referral_id;
        Assert.Contains("refer.code: " + code, player.Do("click setting.refer"));
        string shared = player.Do("click ShareText");
        Assert.Contains("phone: share sheet \"Share your high score\"", shared);
        Assert.Contains("subject: Download Now!!!", shared);
        Assert.Contains("by using my Referral Code - " + code, shared);
        // Signing up with the code logs in as the new player and replaces config.user_data, so the
        // referrer logs in again before opening the referral history, which must hold a row of 5,
        // Pending.
        Game.NewPlayer(code);
        Assert.Contains("row: 5 | Pending", Game.LogIn(player.Phone).Do("click setting.refer", "click reffer_his"));
    }

    [Fact]
    public void Help_ChecksTheMessage_AndSendsIt()
    {
        Game player = Game.NewPlayer();
        // Submit with an empty message shows the prompt text as a popup, then a typed message is
        // sent.
        Assert.Contains("help_login.pop_text: Enter Your Message Here", player.Do("click setting.contact", "click Submit"));
        Assert.Contains("help_login.pop_text: Thank you, your message has been sent", player.Do("type msg Hello", "click Submit"));
    }

    [Fact]
    public void Settings_ShowHidePrivacyLogOut_AndSound()
    {
        Game game = new Game();
        // Loading main directly skips login; the settings below need no player.
        game.Load("main");
        Assert.Contains("setting.setting_pop", game.Do("click show"));
        Assert.DoesNotContain("setting.setting_pop", game.Do("click hide"));
        Assert.Contains("phone: opens https://www.google.com/", game.Do("click privacy"));
        Assert.Contains("phone: plays sound clik", game.Do("click bclik"));
        Assert.Contains("setting_sound.off_sound", game.Do("click sound_control"));
        // With sound off, neither button plays anything.
        Assert.DoesNotContain("phone: plays sound", game.Do("click bclik", "click PlayerTurn"));
        // A second sound_control click turns sound back on before music is switched off.
        Assert.Contains("setting_sound.off_music", game.Do("click sound_control", "click music_control"));
        Assert.Contains("phone: vibrates", game.Do("click Call_Vibrate"));
        // The flag is set first so that log_out's reset to 0 can be seen.
        PlayerPrefs.SetInt("login", 1);
        Assert.EndsWith("[login]" + Environment.NewLine, game.Do("click log_out"));
        Assert.Equal(0, PlayerPrefs.GetInt("login", 0));
    }

    [Fact]
    public void ChooseModeAndBet_StepsThePrizeBet_AndFreeIsZero()
    {
        Game game = new Game();
        game.Load("main");
        // Choosing 2 minutes sets Prize mode, a 120 s game and a bet of 20.
        Assert.Contains("coin_set.coin: 20", game.Do("click Btn2min"));
        Assert.Equal((120, "Prize"), (GameplayData.GameTime, GameplayData.GameType));
        int[] steps = { 30, 50, 100, 150, 200, 500, 500 };
        // plus steps 20 up through 30, 50, 100, 150, 200 to 500 and stays at 500.
        Assert.All(steps, n => Assert.Contains("coin_set.coin: " + n, game.Do("click plus")));
        // Worked sequence: steps reversed is 500, 500, 200, 150, 100, 50, 30; skipping two and
        // appending 20 twice gives 200 down to 30, then 20 and 20 again, so minus stops at 20.
        Assert.All(steps.Reverse().Skip(2).Append(20).Append(20), n => Assert.Contains("coin_set.coin: " + n, game.Do("click minus")));
        Assert.Equal(20, GameplayData.GameCoin);
        game.Load("main");
        string free = game.Do("click BtnFree");
        Assert.Contains("coin_set.coin: 0", free);
        Assert.Contains("coin_set.add: disabled", free);
        Assert.Contains("coin_set.minusb: disabled", free);
        // In free mode plus changes nothing; the bet stays 0 with a 60 s game.
        Assert.Contains("coin_set.coin: 0", game.Do("click plus"));
        Assert.Equal((60, "Free", 0), (GameplayData.GameTime, GameplayData.GameType, GameplayData.GameCoin));
    }

    [Fact]
    public void Play_TakesTheBetFromBonusThenWinCoins_AndShowsTheVsPopup()
    {
        Game player = Game.NewPlayer();
        // Five plus clicks raise the bet to 200, more than the 50 bonus and 100 win coins
        // together.
        Assert.Contains("test.popText: You Dont have enough coin", player.Do("click Btn30sec", "click plus", "click plus", "click plus", "click plus", "click plus", "click BtnPlay"));
        // Btn30sec resets the bet to 20 and three plus clicks raise it to 100.
        string vs = player.Do("click BtnPopCross", "click Btn30sec", "click plus", "click plus", "click plus", "click BtnPlay");
        Assert.Contains("vs_details.PlayerName: Player", vs);
        Assert.Contains("shown: test.VsPreFab", vs);
        // The opponent name list must have at least 300 filled entries.
        Assert.All(name_list.nam_listt.Take(300), Assert.NotNull);
        // Worked debit: the 100 bet takes all 50 bonus coins and 50 of the 100 win coins, leaving
        // bonus 0 and 50 win coins (special_coin).
        Assert.Equal(("0", "50"), (config.user_data.bonus_coin, config.user_data.special_coin));
        // The VS popup holds for 10 s before PlayScene loads.
        Assert.DoesNotContain("[PlayScene]", player.Do("wait 9.9"));
        Assert.Contains("[PlayScene]", player.Do("wait 0.1"));
        Assert.Contains("coin_details.win_coin: 50", Game.LogIn(player.Phone).Main);
        // A free game takes no coins.
        player.Do("click BtnFree", "click BtnPlay", "wait 10");
        Assert.Equal(("0", "50"), (config.user_data.bonus_coin, config.user_data.special_coin));
        Game again = Game.LogIn(player.Phone);
        again.Do("click Btn30sec");
        test play = UnityEngine.Object.FindObjectOfType<test>();
        play.BtnPlay();
        // Both taps run before a frame lets the server reply arrive; the bet of 20 must be taken
        // once, 50 - 20 = 30, not twice.
        play.BtnPlay(); // a second tap before the server's reply
        // wait 0 runs the frame that delivers the reply.
        again.Do("wait 0");
        Assert.Equal(("0", "30"), (config.user_data.bonus_coin, config.user_data.special_coin));
    }

    [Fact]
    public void Match_ShowsBothNames_AndEndsWhenTheTimeHasRunOut()
    {
        Game player = Game.NewPlayer();
        string match = player.Do("click Btn30sec", "click BtnPlay", "wait 10");
        // The opponent's name printed in the match is the one GameplayData picked for player 2.
        Assert.Contains("Opponent_score.OpponentName: " + GameplayData.Player2Name + ":", match);
        Assert.Contains("Opponent_score.PlayerName: Player", match);
        Assert.Contains("Opponent_score.OpponentScore: 0", match);
        // The 30 s game starts after the 10 s VS wait, so the result appears only between 29.9 and
        // 30.1 s into PlayScene.
        Assert.DoesNotContain("[result]", player.Do("wait 29.9"));
        Assert.Contains("[result]", player.Do("wait 0.2"));
    }

    [Fact]
    public void Result_Win_PaysBetTimesNineFifths_AndGoesToTheHistory()
    {
        Game player = Game.NewPlayer();
        player.Do("click Btn30sec", "click BtnPlay", "wait 10");
        // The score is set before the time runs out so the match ends as a win.
        MapLoader.score = 12;
        string result = player.Do("wait 30");
        Assert.Contains("result.WinText: You Win:", result);
        // Worked payout: bet 20 times 9/5 is 36.
        Assert.Contains("result.WinAmount: 36", result);
        Assert.Contains("shown: result.Win", result);
        // The bet came from the 50 bonus coins, so win coins go from 100 to 136.
        Assert.Contains("coin_details.win_coin: 136", player.Do("click back"));
        // The history row is date, bet 20, win 36 and Win.
        Assert.Matches(@"row: [\d- :]+ \| 20 \| 36 \| Win", player.Do("click profile", "click game_history"));
    }

    [Fact]
    public void Result_LoseInFreeMode_SendsNothing()
    {
        Game player = Game.NewPlayer();
        // 70 s is the 10 s VS wait plus the 60 s free game; with no score the player loses.
        Assert.Contains("result.WinText: You Lose:", player.Do("click BtnFree", "click BtnPlay", "wait 70"));
        // A free-mode loss adds no history, so the list stays empty.
        Assert.Contains("No Game History Available", player.Do("click back", "click profile", "click game_history"));
    }

    [Fact]
    public void VersionCheck_NewerServerVersion_ShowsTheUpdatePopup()
    {
        string phone = Game.NewPlayer().Phone;
        Game game = new Game();
        // Application.version is set below the server's version before the login fetches game
        // data.
        Application.version = "0";
        Assert.Contains("shown: gamedata.versionpop", game.Do("type username " + phone, "type password pw", "click login_btn"));
        Assert.Contains("phone: opens http://downloads.example/download", game.Do("click BtnDownload"));
        Assert.Contains("version_update.msg: You are using an outdated version", game.Load("main"));
        // The main scene's update popup opens a different link from the login popup's download
        // button.
        Assert.Contains("phone: opens http://download.example", game.Do("click update"));
    }

    [Fact]
    public void ExitAndBack()
    {
        Game game = new Game();
        // On the login scene escape quits at once.
        Assert.Contains("phone: the app quits", game.Do("escape"));
        game.Load("main");
        // On main the first escape shows no exit popup, the second one does.
        Assert.DoesNotContain("exit.exit_pop", game.Do("escape"));
        Assert.Contains("exit.exit_pop", game.Do("escape"));
        // After "no" closes the popup, the next escape again shows nothing.
        Assert.DoesNotContain("exit.exit_pop", game.Do("click no", "escape"));
        Assert.Contains("phone: the app quits", game.Do("escape", "click yes"));
        game.Load("help");
        // The help scene's back button returns to main.
        Assert.Contains("[main]", game.Do("click BtnBack"));
    }

    [Fact]
    public void UiMotion_MovesAndScalesTowardXAndLands()
    {
        // The scripts are made outside any scene; PlayerLoop.Frame sends them Update directly.
        button move = new GameObject("move").AddComponent<button>();
        brScale scale = new GameObject("scale").AddComponent<brScale>();
        move.X = 1;
        scale.X = 0.2f;
        PlayerLoop.Frame();
        // One frame moves part of the way toward X, not all of it.
        Assert.InRange(move.transform.localPosition.x, 0.1f, 0.9f);
        Assert.InRange(scale.transform.localScale.x, 0.3f, 0.9f);
        for (int i = 0; i < 60; i++)
        {
            PlayerLoop.Frame();
        }
        // After 61 frames both have landed exactly on their targets and set X to -1, ending the
        // motion.
        Assert.Equal((1f, -1f), (move.transform.localPosition.x, move.X));
        Assert.Equal((0.2f, -1f), (scale.transform.localScale.x, scale.X));
    }

    [Fact]
    public void WinCheck_WinsOnTheFirstFilledRowOfTheColumn()
    {
        Game game = new Game();
        game.Load("PlayScene");
        CellScript.map = new int[9, 9];
        // Column 3 has filled cells at rows 4 and 6 only.
        CellScript.map[3, 4] = 1;
        CellScript.map[3, 6] = 1;
        Win win = UnityEngine.Object.FindObjectOfType<Win>();
        // Row 6 is not the first filled row of column 3, so no win.
        win.checkWin(3, 6);
        Assert.False(Win.win);
        win.checkWin(3, 4);
        Assert.True(Win.win);
    }

    [Fact]
    public void NetworkDown_EveryRequestSaysSo_AndClosingReloadsTheScene()
    {
        Game player = Game.NewPlayer();
        // A free port with nothing listening makes every request of the running game fail to
        // connect.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + Game.FreePort());
        try
        {
            Assert.Contains("database.pop_msg: Check Your Internet Connection", player.Do("click profile", "click game_history"));
            // Closing the popup reloads game_hist, whose request fails again, so the popup is
            // printed once more after the scene name.
            Assert.EndsWith("[game_hist]" + Environment.NewLine + "database.pop_msg: Check Your Internet Connection" + Environment.NewLine + "shown: database.pop_up" + Environment.NewLine,
                player.Do("click database.btn_pop_up_close"));
            Game game = new Game();
            Assert.Contains("database.pop_msg: Check Your Internet Connection", game.Do("type username a", "type password b", "click login_btn"));
            Assert.StartsWith("[login]", game.Do("click database.btn_pop_up_close"));
            Assert.Matches(@"database.pop_msg: Check Your Internet Connection\s+shown: .*database.pop_up", game.Load("main"));
        }
        finally
        {
            // The environment is process-wide, so the server address must be restored for later
            // tests.
            Environment.SetEnvironmentVariable("GAME_SERVER", Game.Server);
        }
    }
}
