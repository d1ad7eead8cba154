/*
 * Picks a language index from Unity's system language and returns UI strings for that index.
 * `setup` maps the system language to 0–7, applies the test override, and fills `localizedText`
 * with two prompt getters so that `getText` can dispatch by numeric ID. Each getter builds an
 * eight-entry array in the same language order and indexes it with `currentLanguage`.
 * `getPremiumPrice` returns a server-supplied price instead of its table whenever `IAPController`
 * reports one.
 */
using UnityEngine;

[System.Serializable]
public class localize : MonoBehaviour
{
    /// <summary>
    /// Index into every getter's eight-entry array; it stays 0 (English) until `setup` runs.
    /// </summary>
    [System.NonSerialized]
    public static int currentLanguage;

    [System.NonSerialized]
    public static int testLanguage = 5; // 0-English 1-French 2-Italian 3-German 4-Spanish 5-Chinese 6-Japanese 7-Korean

    [System.NonSerialized]
    public static bool isTesting; // generally false

    /// <summary>
    /// Slot 0 holds the email prompt and slot 1 the name prompt, both filled only by `setup`;
    /// before that the slots are null, and any ID other than 0 or 1 is outside the array.
    /// </summary>
    [System.NonSerialized]
    public static System.Func<string>[] localizedText = new System.Func<string>[2];

    public static void setup()
    {
        // Any system language not matched below, Portuguese for example, keeps index 0 and gets
        // the English strings.
        currentLanguage = 0;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            currentLanguage = 0;
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            currentLanguage = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            currentLanguage = 2;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            currentLanguage = 3;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            currentLanguage = 4;
        }
        else if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            currentLanguage = 5;
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            currentLanguage = 6;
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            currentLanguage = 7;
        }
        // The override runs after detection, so when testing it wins over whatever the device
        // reports.
        if (isTesting)
        {
            currentLanguage = testLanguage;
        }
        // The getters read `currentLanguage` when they are invoked, not here, so a later change to
        // the index still shows in `getText` results.
        localizedText[0] = getEmailPrompt;
        localizedText[1] = getNamePrompt;
    }

    /// <summary>
    /// Example: with `currentLanguage` 3, `getText(1)` calls `getNamePrompt` and returns "Ihr
    /// Name".
    /// </summary>
    public static string getText(int textID)
    {
        return localizedText[textID]();
    }

    public static string getEmailPrompt()
    {
        string text0 = "Email address";
        string text1 = "Adresse e-mail";
        string text2 = "Indirizzo e-mail";
        string text3 = "E-Mail-Adresse";
        string text4 = "Dirección de correo electrónico";
        string text5 = "电子邮件地址";
        string text6 = "電子メールアドレス";
        string text7 = "이메일 주소";
        // The array order must match the numbering in `setup`; index 0 is English through to 7 for
        // Korean.
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    public static string getNamePrompt()
    {
        string text0 = "Your Name";
        string text1 = "Votre nom";
        string text2 = "Il tuo nome";
        string text3 = "Ihr Name";
        string text4 = "Su nombre";
        string text5 = "您的姓名";
        string text6 = "あなたのお名前";
        string text7 = "당신의 이름";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    /// <summary>
    /// Only the email and name prompts are registered in `localizedText`; this getter and the ones
    /// below are reached by calling them directly.
    /// </summary>
    public static string getAdButtonText_1()
    {
        string text0 = "Unlock the Blue Bird!";
        string text1 = "Débloquer l\'Oiseau Bleu!";
        string text2 = "Sbloccare il Blue Bird!";
        string text3 = "Entriegeln Sie den Blue Bird!";
        string text4 = "Desbloquear el Pájaro Azul!";
        string text5 = "解锁青鸟！";
        string text6 = "ブルーバードのロックを解除！";
        string text7 = "블루 버드의 잠금을 해제!";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    public static string getAdButtonText_2()
    {
        string text0 = "Remove ads and upgrade!";
        string text1 = "Enlever les publicités et mise à jour!";
        string text2 = "Rimuovere pubblicità e aggiornare!";
        string text3 = "Werbung entfernen und Upgrade!";
        string text4 = "Elimina la publicidad y mejorar!";
        string text5 = "去除广告和升级！";
        string text6 = "広告を削除し、アップデートしてください！";
        string text7 = "광고를 제거하고 업그레이드!";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    /// <summary>
    /// Indexes 0 and 3 both hold the same upper-case English text.
    /// </summary>
    public static string getAdCopy()
    {
        string text0 = "PREMIUM UPGRADE";
        string text1 = "Mise à niveau Premium";
        string text2 = "Aggiornamento Premium";
        string text3 = "PREMIUM UPGRADE";
        string text4 = "UPGRADE PREMIUM";
        string text5 = "高级版升级";
        string text6 = "プレミアムアップグレード";
        string text7 = "프리미엄 업그레이드";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    public static string getLeaderboardTitle()
    {
        string text0 = "HIGH SCORE";
        string text1 = "score élevé";
        string text2 = "Punteggio più alto";
        string text3 = "High-Score";
        string text4 = "Puntuación más alta";
        string text5 = "高分";
        string text6 = "高得点";
        string text7 = "높은 점수";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    public static string getLeaderboardButtonText()
    {
        string text0 = "Join the leaderboard!";
        string text1 = "Soumettez votre score!";
        string text2 = "Invia il tuo punteggio!";
        string text3 = "Senden Sie Ihre Gäste!";
        string text4 = "Envía tu puntuación!";
        string text5 = "提交你的分数！";
        string text6 = "あなたのスコアを送信！";
        string text7 = "당신의 점수를 제출!";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    public static string getWorldRecord()
    {
        string text0 = "WORLD RECORD";
        string text1 = "Record du monde";
        string text2 = "Record mondiale";
        string text3 = "Weltrekord";
        string text4 = "Récord mundial";
        string text5 = "世界纪录";
        string text6 = "世界記録";
        string text7 = "세계 기록";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        return textLocs[currentLanguage];
    }

    /// <summary>
    /// Falls back to a fixed price string per language index when no server price is available.
    /// </summary>
    public static string getPremiumPrice()
    {
        string text0 = "$0.99";
        string text1 = "0,89 €";
        string text2 = "0,89 €";
        string text3 = "0,89 €";
        string text4 = "$13.00";
        string text5 = "CN¥6.00";
        string text6 = "JP¥100";
        string text7 = "$0.99";
        string[] textLocs = new string[]  { text0,text1,text2,text3,text4,text5,text6,text7 };
        // The server price replaces the table entry for every language, and each such call is
        // logged.
        if (IAPController.serverPriceSet)
        {
            print("Using server price: " + IAPController.serverPrice);
            return IAPController.serverPrice;
        }
        return textLocs[currentLanguage];
    }
}
