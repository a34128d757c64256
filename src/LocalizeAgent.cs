/*
 * Turns string ids into display text and formats currency, all according to one language setting
 * held by a single scene instance. Awake publishes the component through Inst, and GetInstance and
 * instance return that same reference. SetCurrentLanguage narrows the device language to five
 * accepted values. Every text getter then fetches a row from its ExcelAgent table by id and
 * returns the Korean column for Korean, or the English column for any other language. The
 * culture-name and currency methods branch on the same field, so one call to SetCurrentLanguage
 * changes all of them together.
 */
using UnityEngine;

using System.Globalization;

using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

public class LocalizeAgent : MonoBehaviour
{
    /// <summary>
    /// Holds Korean until SetCurrentLanguage runs, so lookups made before that call return Korean
    /// text. Because it is public it can also be assigned directly; only Korean yields non-English
    /// text or a Korean culture, and any other value behaves as English everywhere in this class.
    /// </summary>
    public SystemLanguage _current_language_type = SystemLanguage.Korean;
    static public LocalizeAgent Inst { get; protected set; }

    static public LocalizeAgent GetInstance()
    {
        return LocalizeAgent.Inst;
    }

    static public LocalizeAgent instance
    {
        get
        {
            return LocalizeAgent.Inst;
        }
    }

    private void Awake()
    {
        // Each Awake overwrites Inst, so if several LocalizeAgent components wake, every static
        // accessor returns the last one to wake. Before any Awake the accessors return null.
        LocalizeAgent.Inst = this;
    }

    public void SetCurrentLanguage()
    {

        _current_language_type = Application.systemLanguage;

        // Korean, English, Japanese, Chinese and Spanish pass through unchanged, and any other
        // device language, for example German, becomes English. Japanese, Chinese and Spanish
        // still get English text from every getter below, because those getters read only the
        // korean and english columns.
        if (_current_language_type != SystemLanguage.Korean &&
            _current_language_type != SystemLanguage.English &&
            _current_language_type != SystemLanguage.Japanese &&
            _current_language_type != SystemLanguage.Chinese &&
            _current_language_type != SystemLanguage.Spanish)
        {
            _current_language_type = SystemLanguage.English;
        }
    }

    //CultureInfo의 키이름에서 사용할 언어값을 뽑아서 리턴한다.
    public string GetCultureInfoKeyName()
    {
        // Only Korean maps to "ko-KR". English, the other three accepted languages and any
        // directly assigned value all end at "en-US", either through the English case or through
        // the fallback return.
        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return "ko-KR";
            case SystemLanguage.English:
                return "en-US";
        }

        return "en-US";
    }

    // StringUI.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForStringUi(int string_id)
    {
        // Fetches the row for string_id from the UI string table, and the switch then picks a
        // column. For example, with Japanese selected, any id returns that row's english text.
        TableStringUi string_holder = ExcelAgent.GetTableStringUi(string_id);

        switch (_current_language_type)
        {

            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }
        // Reached for Japanese, Chinese, Spanish or any other value that is neither Korean nor
        // English, so those settings show the English column.
        return string_holder.english;

    }

    /// <summary>
    /// Casts the enum to its underlying int, so this overload reads the same table as the int
    /// overload and the enum values serve directly as that table's ids.
    /// </summary>
    public string GetTextForStringUi(KeyTableEnum string_id)
    {
        return GetTextForStringUi((int)string_id);
    }


    // StringPlayer.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForPlayer(int string_id)
    {
        // Same lookup as GetTextForStringUi but against the player string table. Each getter below
        // differs only in which ExcelAgent table it reads and which row type comes back.
        TableStringPlayer string_holder = ExcelAgent.GetTableStringPlayer(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }
        return string_holder.english;

    }

    // StringTrainer.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForTrainer(int string_id)
    {
        TableStringTrainer string_holder = ExcelAgent.GetTableStringTrainer(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }
        return string_holder.english;

    }

    // StringDoctor.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForDoctor(int string_id)
    {
        TableStringDoctor string_holder = ExcelAgent.GetTableStringDoctor(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }

    // StringLeague.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForLeague(int string_id)
    {
        TableStringLeague string_holder = ExcelAgent.GetTableStringLeague(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }


    // StringStage.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForStage(int string_id)
    {
        TableStringStage string_holder = ExcelAgent.GetTableStringStage(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }


    // StringItem.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForItem(int string_id)
    {
        TableStringItem string_holder = ExcelAgent.GetTableStringItem(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }

    // StringShop.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForShop(int string_id)
    {
        TableStringShop string_holder = ExcelAgent.GetTableStringShop(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }


    // StringMission.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForMission(int string_id)
    {
        TableStringmission string_holder = ExcelAgent.GetTableStringMission(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }


    // StringUi.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForUIText(int string_id)
    {
        // Reads GetTableStringUI, whose rows are TableStringUitext, not the TableStringUi rows
        // used by GetTextForStringUi. The two UI getters therefore draw from different tables, and
        // the same id can give different text in each.
        TableStringUitext string_holder = ExcelAgent.GetTableStringUI(string_id);
 
        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }


    public string GetTextForUIText(KeyTableEnum string_id)
    {
        return GetTextForUIText((int)string_id);
    }

    // StringTutorial.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForTutorial(int string_id)
    {
        TableStringTutorial string_holder = ExcelAgent.GetTableStringTutorial(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }


    public string GetTextForTutorial(KeyTableEnum string_id)
    {
        return GetTextForTutorial((int)string_id);
    }

    //나라별 통화표시 가져오기
    public string GetCurrencyForGlobalization(int num)
    {
         // Korean selects the ko-Kr culture and every other language en-Us; .NET matches culture
         // names without regard to case. The "c" format then applies that culture's currency
         // symbol, separators and default decimal digits, so under en-US an int of 1500 becomes
         // "$1,500.00".
         CultureInfo CInfo = null;
        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                CInfo = new CultureInfo("ko-Kr");
                break;

            case SystemLanguage.English:
                CInfo = new CultureInfo("en-Us");
                break;

            default:
             CInfo = new CultureInfo("en-Us");
                break;
        }

        if (CInfo == null)
            return num.ToString("c");

        return num.ToString("c",CInfo);

    }

    /// <summary>
    /// Float overload with the same culture choice as the int version. The "c" format rounds to the
    /// culture's currency decimal digits, so under en-US 12.5 gives "$12.50".
    /// </summary>
    public string GetCurrencyForGlobalization(float num)
    {
        CultureInfo CInfo = null;
        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                CInfo = new CultureInfo("ko-Kr");
                break;

            case SystemLanguage.English:
                CInfo = new CultureInfo("en-Us");
                break;

            default:
                CInfo = new CultureInfo("en-Us");
                break;
        }

        if (CInfo == null)
            return num.ToString("c");

        return num.ToString("c", CInfo);

    }

    // StringTalk.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForTalk(int string_id)
    {
        TableStringTalk string_holder = ExcelAgent.GetTableStringTalk(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }

    public string GetTextForTalk(KeyTableEnum string_id)
    {
        return GetTextForTalk((int)string_id);
    }

    // StringLocalAchieve.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForLocalAchieve(int string_id)
    {
        TableStringLocalachieve string_holder = ExcelAgent.GetTableStringLocalAchieve(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }

    public string GetTextForLocalAchieve(KeyTableEnum string_id)
    {
        return GetTextForLocalAchieve((int)string_id);
    }

    // StringLoading.txt 에서 문자열을 얻어온다. string_id에 해당하는 값
    public string GetTextForLoading(int string_id)
    {
        TableStringLoading string_holder = ExcelAgent.GetTableStringLoading(string_id);

        switch (_current_language_type)
        {
            case SystemLanguage.Korean:
                return string_holder.korean;

            case SystemLanguage.English:
                return string_holder.english;
        }

        return string_holder.english;

    }

    public string GetTextForLoading(KeyTableEnum string_id)
    {
        return GetTextForLoading((int)string_id);
    }
}
