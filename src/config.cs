/*
 * Holds the program's shared state: endpoint addresses built from one base address, and static
 * response objects that the database coroutines replace after each parse and that screens read in
 * their callbacks. Every response field is a string, because JsonUtility fills fields by matching
 * JSON keys to field names exactly. JsonHelper lets JsonUtility parse arrays, which it cannot read
 * at the top level, by wrapping them in an object with a single Items field.
 */
using UnityEngine;

public class config : MonoBehaviour
{
    
    /// <summary>
    /// Each endpoint below is concatenated from this value once, when the static fields are
    /// initialized in textual order, so changing base_url later does not change any of them.
    /// </summary>
    public static string base_url = "https://game-server.example/candy/game/data/";

    public static string Login_Url = base_url + "login.php";
    public static string CoinDetails_Url = base_url + "coindetails.php";
    public static string CoinUpdate_Url = base_url + "coin_update.php";
    public static string Withdraw_Url = base_url + "withdraw.php";
    public static string Help_Url = base_url + "msg_feedback.php";
    public static string Otp_url1 = base_url + "mobile_number.php";
    public static string Otp_url2 = base_url + "mobile_number_update.php";
    public static string Signup_Url = base_url + "sign_up.php";
    public static string Gamedata_Url = base_url + "dynamicdata.php";
    public static string History_Url = base_url + "game_history2.php";
    public static string PurchaseHist_Url = base_url + "purchase_history.php";
    public static string WithdrawHist_url = base_url + "withdrawal_history.php";
    public static string ReferHist_Url = base_url + "refer_history.php";
    public static string User_Url = base_url + "update_user.php";
    public static string GameHisUpdateURL = base_url + "gamehisupdate.php";
    public static string Version_Url = base_url + "versiondata.php";
    public static string GAME_DATA_URL = base_url + "game_result.php";
    public static string HOLD_COIN_UPDATE_URL = base_url + "hold_coin_update.php";
    

   

    /// <summary>
    /// These start as empty instances. Each database coroutine replaces one of them wholesale when
    /// its response parses, so readers always see the most recent reply of that kind.
    /// </summary>
    public static user user_data = new user();
    public static CoinDetails coinDetails = new CoinDetails();
    public static ServerRespose serverRespose = new ServerRespose();
    public static gamedata Gamedata = new gamedata();
    public static HisData hisData = new HisData();
    public static Version version = new Version();
    public static GameResultData gameResultData = new GameResultData();

    public static string wxbtn1,wxbtn2,wxb1t1,wxb2t1,wxb2t2,wxb2t3,wxb2t,wxb2t4;
    public static string gxbtn,gxst,botvalue,popst,poptxt,popbtnst,popbtntxt,popbtnlink;
    public static string wxlimit1, wxlimit2, gxlimit,botstatus;

    /// <summary>
    /// Filled by net_login. Later requests read user_id, mobile, email, password and special_coin
    /// from here, so login must complete before those requests are started.
    /// </summary>
    public class user
    {
        public string valid;
        public string message;
        public string user_name;
        public string user_id;
        public string password;
        public string bonus_coin;
        public string special_coin;
        public string email;
        public string referral_id;
        public string status;
        public string token;
        public string msg;
        public string mobile;

    }

    /// <summary>
    /// Reply from net_CoinDetails; both coin counts arrive as strings.
    /// </summary>
    public class CoinDetails
    {
        public string valid;
        public string message;
        public string bonus_coin;
        public string special_coin;
    }
    public class GameResultData
    {
        public string valid;
        public string message;
        
    }

    public class ServerRespose
    {
        public string valid;
        public string message;
    }

    /// <summary>
    /// Filled by net_gamedata from a GET reply; the field names must match the reply's keys.
    /// </summary>
    public class gamedata
    {
        public string wxbtn1, wxbtn2, wxb1t1, wxb2t1, wxb2t2, wxb2t3, wxb2t, wxb2t4;
        public string gxbtn,gxst, botvalue, popst, poptxt, popbtnst, popbtntxt, popbtnlink;
        public string wxlimit1, wxlimit2, gxlimit;
        public string valid;
        public string message;
        public string botstatus;
        public string version;
    }

    /// <summary>
    /// AllData holds a JSON array as a string. It is parsed in a second step through JsonHelper
    /// once valid is "1".
    /// </summary>
    public class HisData
    {
        public string valid;
        public string total;
        public string message;
        public string AllData;

    }

    /// <summary>
    /// Marked Serializable so JsonUtility can fill the elements of the wrapped array.
    /// </summary>
    [System.Serializable]
    public class GameHisList
    {
        public string date;
        public string bet;
        public string win_amount;
        public string status;

    }
    /// <summary>
    /// Starts as 1000 null slots. A successful history parse replaces the whole array, so its
    /// length then equals the number of rows the server sent.
    /// </summary>
    public static GameHisList[] gameHisList = new GameHisList[1000];

    [System.Serializable]
    public class ReferHisList
    { 
        public string user_name;
        public string bonus_coin;
        public string status;
    }
    /// <summary>
    /// Same scheme as gameHisList, but filled by net_refer_history.
    /// </summary>
    public static ReferHisList[] referHisList = new ReferHisList[1000];

    public class Version
    {
        public string valid;
        public string message;
        public string version_data;
    }
}

public static class JsonHelper
{
    /// <summary>
    /// Expects input shaped like {"Items":[...]}, which database.fixJson produces from a bare array
    /// string.
    /// </summary>
    public static T[] FromJson<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    /// <summary>
    /// Output is wrapped as {"Items":[...]}, not a bare array.
    /// </summary>
    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper, prettyPrint);
    }

    /// <summary>
    /// The field name Items must match the key written by fixJson, or the parse finds nothing.
    /// </summary>
    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
