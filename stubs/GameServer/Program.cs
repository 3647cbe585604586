// A plain stand-in for the game's server and its SMS gateway. It listens on 127.0.0.1 (port from the
// first argument, 5080 by default), keeps its players in memory and answers by the request's last path
// segment, so that the game's pages and the gateway's both land here when GAME_SERVER points at it.
// gamedata.json beside it holds the game data and the coins a new player starts with. An SMS is
// printed on the output, OTP included. Buying coins is a billing stand-in: it answers unpaid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServer
{
    class Player
    {
        public Dictionary<string, string> user;
        readonly Dictionary<string, List<Dictionary<string, string>>> histories = new Dictionary<string, List<Dictionary<string, string>>>();

        public List<Dictionary<string, string>> History(string page)
        {
            return histories.TryGetValue(page, out List<Dictionary<string, string>> rows) ? rows : histories[page] = new List<Dictionary<string, string>>();
        }
    }

    readonly List<Player> players = new List<Player>();
    readonly Dictionary<string, string> settings = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gamedata.json")));
    readonly HttpListener listener = new HttpListener();

    public GameServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        new GameServer(port);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            form.Add(context.Request.QueryString);
            string answer;
            try
            {
                answer = Answer(context.Request.Url.Segments.Last(), form);
                context.Response.StatusCode = answer == null ? 404 : 200;
            }
            catch (Exception e)
            {
                answer = e.Message;
                context.Response.StatusCode = 500;
            }
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "Not Found");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    // The player named by the request's id or phone, under whichever field the page sends it.
    Player Find(NameValueCollection form)
    {
        return new[] { "user_id", "UserID", "userID", "phone", "mobile" }.Select(k => form[k])
            .SelectMany(id => players.Where(p => id != null && (p.user["user_id"] == id || p.user["mobile"] == id))).FirstOrDefault();
    }

    static string Json(string valid, string message, params string[] fields)
    {
        Dictionary<string, string> answer = Row("valid", valid, "message", message);
        foreach (KeyValuePair<string, string> field in Row(fields))
        {
            answer[field.Key] = field.Value;
        }
        return JsonSerializer.Serialize(answer);
    }

    static Dictionary<string, string> Row(params string[] fields)
    {
        return Enumerable.Range(0, fields.Length / 2).ToDictionary(i => fields[2 * i], i => fields[2 * i + 1]);
    }

    static string Now => DateTime.Now.ToString("yyyy-MM-dd HH:mm");

    string Answer(string page, NameValueCollection form)
    {
        Player player = Find(form);
        switch (page)
        {
            case "bulksms.php":
            case "http-api.php":
                Console.WriteLine("SMS gateway: to " + (form["mobile"] ?? form["number"]) + ": " + form["message"]);
                return "OK";
            case "dynamicdata.php":
                return JsonSerializer.Serialize(settings);
            case "versiondata.php":
                return Json("1", "Version", "version_data", settings["version"]);
            case "msg_feedback.php":
                Console.WriteLine("message from " + form["phone"] + " (" + form["email"] + "): " + form["msg"]);
                return Json("1", "Thank you, your message has been sent");
            case "sign_up.php":
                return player == null ? SignUp(form) : Json("0", "Mobile Number Already Registered");
        }
        if (player == null)
        {
            return Json("0", page == "mobile_number.php" ? "Mobile Number Not Registered" : "Invalid User ID or Password");
        }
        Dictionary<string, string> user = player.user;
        switch (page)
        {
            case "login.php":
                if (form["password"] != user["password"])
                {
                    return Json("0", "Invalid User ID or Password");
                }
                return Json("1", "Login Successful", user.SelectMany(f => new[] { f.Key, f.Value })
                    .Concat(new[] { "status", "1", "msg", "", "token", Guid.NewGuid().ToString("N") }).ToArray());
            case "coindetails.php":
                return Json("1", "Coin Details", "bonus_coin", user["bonus_coin"], "special_coin", user["special_coin"]);
            case "coin_update.php":
                user["bonus_coin"] = form["BonusCoin"];
                user["special_coin"] = form["SpecialCoin"];
                return Json("1", "Coins Updated");
            case "game_result.php":
                return Json("1", "Bet of " + form["bet_coin"] + " Coins Placed");
            case "hold_coin_update.php":
                user["hold_coin"] = form["hold_coin"];
                return Json("1", "Coins Held");
            case "gamehisupdate.php":
                bool won = form["playerstatus"] == "1";
                player.History("game_history2.php").Add(Row("date", Now, "bet", form["bet"], "win_amount", won ? form["winner_prize"] : "0", "status", won ? "Win" : "Lose"));
                return Json("1", "Game History Updated");
            case "game_history2.php":
            case "purchase_history.php":
            case "withdrawal_history.php":
            case "refer_history.php":
                return Json("1", "History", "total", player.History(page).Count.ToString(), "AllData", JsonSerializer.Serialize(player.History(page)));
            case "withdraw.php":
                int coins = int.Parse(form["wx_value"]);
                if (coins > int.Parse(user["special_coin"]))
                {
                    return Json("0", "You don't have enough Win Coins");
                }
                user["special_coin"] = (int.Parse(user["special_coin"]) - coins).ToString();
                player.History("withdrawal_history.php").Add(Row("date", Now, "win_amount", form["wx_value"], "status", "Pending"));
                return Json("1", "Withdrawal Request Sent");
            case "request_coin.php":
                player.History("purchase_history.php").Add(Row("date", Now, "win_amount", form["cc"], "status", "Pending"));
                return "<html><body>Payment of " + form["cc"] + " coins for " + form["name"] + ": pending, not paid.</body></html>";
            case "mobile_number.php":
                return Json("1", "OTP Sent");
            case "mobile_number_update.php":
                user["password"] = form["password"];
                return Json("1", "Password Changed Successfully");
            case "update_user.php":
                if (form["password"] != user["password"])
                {
                    return Json("0", "Invalid User");
                }
                user["user_name"] = form["username"];
                user["email"] = form["email"];
                return Json("1", "Profile Updated");
        }
        return null;
    }

    string SignUp(NameValueCollection form)
    {
        string id = (1001 + players.Count).ToString();
        Player player = new Player
        {
            user = Row("user_id", id, "user_name", form["username"], "mobile", form["phone"], "password", form["password"], "email", form["email"],
                "referral_id", "CC" + id, "bonus_coin", settings["new_player_bonus_coin"], "special_coin", settings["new_player_special_coin"], "hold_coin", "0")
        };
        players.FirstOrDefault(p => p.user["referral_id"] == form["referral_code"])?.History("refer_history.php")
            .Add(Row("user_name", form["username"], "bonus_coin", settings["refer_bonus_coin"], "status", "Pending"));
        players.Add(player);
        return Json("1", "Registration Successful, Please Login");
    }
}
