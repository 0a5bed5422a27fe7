/*
 * Builds a static catalogue of sound entries and offers two ways to read it. Each key is a scene
 * prefix and a name joined by ':'. Dic fills the shared dictionary msData on its first call,
 * guarded by msIsInit, and returns it. Lis and Tem both call Dic before reading, so any of the
 * three can safely be the first call. Tem joins its arguments with ':' and does one exact lookup,
 * returning null on a miss. Lis adds a trailing ':' and scans every entry for a whole-segment
 * prefix match. All three hand out the shared instances stored in msData, so a change to an
 * entry's fields is seen by every later lookup.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One row of the catalogue. Within this class, instances are created only inside Dic, which sets
/// all seven fields on each one, so no row read through Lis, Tem or Dic keeps a default field
/// value.
/// </summary>
public class SoundTemplate
{
    /// <summary>
    /// The string under which Dic stores the row, such as "P001:water". It must be unique across
    /// the whole table, and lookups compare it case-sensitively.
    /// </summary>
    public string key;
    /// <summary>
    /// One clip name, or several joined with ':' as in "click_ding_1:click_ding_2:...". This class
    /// never splits it. It need not match the name part of key: "P013:click" carries "button", and
    /// suffixed keys such as "P005:vo-girl-turn-it-on_" reuse the clip of their unsuffixed twin.
    /// </summary>
    public string Name;
    /// <summary>
    /// Volume factor, set per key rather than per clip. Nearly every row uses 1. The
    /// rubbish_throw_05 rows use 1.5, and "Effect:particle_coreect_1" uses 0.8, the only value
    /// below 1.
    /// </summary>
    public float Volume;
    /// <summary>
    /// Delay value carried with the row; every row built in Dic sets 0.
    /// </summary>
    public float Delay;
    /// <summary>
    /// Loop flag, set per key. The same clip can loop under one key and not under another: "water"
    /// loops in P001 and P003 but not in P002, P004, P006, P023 or under "P071:001_water".
    /// </summary>
    public bool IsLoop;
    /// <summary>
    /// Holds sound IDs written in the key format. Most rows leave it empty. Four rows name their
    /// own key: the P004 elephant-shower line, "P019:buyOk", "P040:yeah" and "P052:yeah".
    /// "P019:vo-girl-encourage" holds several IDs separated by ',', unlike Name, which uses ':'
    /// between clips.
    /// </summary>
    public string MutexSoundID;
    /// <summary>
    /// Second ID field in the same key format. In this table only "P005:shampoclick" sets it, to
    /// its own key. Nothing in this class reads either ID field.
    /// </summary>
    public string MutexAndStopSoundID;

#region FastGet
    /// <summary>
    /// 通过关键字查找数组, 0:10:2 = 查找 + 最后一位数包含 + 最后一位数包含 +。。。
    /// </summary>
    public static List<SoundTemplate> Lis(params object[] keys)
    {
        // Fills the table first, so a Lis call made before any Dic or Tem call still scans every
        // row instead of an empty dictionary.
        Dic();
        // strmap gets each argument followed by ':'. Lis("P001") searches for "P001:", and
        // Lis("P001", "water") searches for "P001:water:". With no arguments strmap stays empty,
        // every key starts with the empty string, and the whole table comes back.
        string strmap = string.Empty;
        foreach (var v in keys)
        {
            // Each argument goes through ToString, so a number works as a segment (an int 7
            // becomes "7:"). A null element throws NullReferenceException here, before any
            // matching is done.
            strmap += v.ToString() + ':';
        }
        // A new list is built on each call, so callers may add to it or clear it without touching
        // the catalogue. The items in it are the shared rows, not copies.
        List<SoundTemplate> re = new List<SoundTemplate>();
        // Scans every row on each call, so the cost grows with the size of the table, several
        // hundred rows here. Results come in Dictionary enumeration order, which .NET does not
        // promise.
        foreach (var i in msData)
        {
            // Adding ':' to the stored key makes the test stop at segment boundaries.
            // "P004:water:" matches Lis("P004", "water"), but "P004:water_little:" does not,
            // because '_' follows "water" where the search text has ':'. Lis("P00") finds nothing,
            // since no key starts with "P00:". The test is case-sensitive, so Lis("P016",
            // "spring") misses "P016:Spring".
            if ((i.Key.ToString() + ':').StartsWith(strmap))
            {
                // The row is added by reference. Dictionary keys are unique, so a row cannot be
                // added twice.
                re.Add(i.Value);
            }
        }
        // With no match the list is empty, never null, so callers can loop over it without a null
        // check.
        return re;
    }

    /// <summary>
    ///直接获得字典
    /// </summary>
    public static Dictionary<string, SoundTemplate> Dic()
    {
        // The fill below runs only when msIsInit is still false. Lis and Tem call Dic every time,
        // so after the first call this method just returns msData.
        if (!msIsInit)
        {
            // The flag is set before any row is added. If an Add below throws, the flag stays
            // true, and later calls return only the rows added before the failure.
            msIsInit = true;
            // One variable is reused for every row. Each row starts with its own new instance, so
            // filling a row never changes the one added before it.
            SoundTemplate item = null;

            // Seven background rows, BGM:000 to BGM:006, all looping at Volume 1. Lis("BGM")
            // returns all seven, and Tem("BGM", "003") builds "BGM:003" and returns the fourth.
            item = new SoundTemplate();
            item.key = "BGM:000";
            item.Name = "bgm_000";
            item.Volume = 1f;
            item.Delay = 0f;
            // Every BGM row loops; no other group in the table has all its rows looping.
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            // Dictionary.Add throws ArgumentException if the key is already present, so every key
            // added in this method must be unique. That is why a second row for the same clip in
            // one scene gets a suffixed key, such as "P005:vo-girl-turn-it-on_" or
            // "P009:baby_hulululu_1".
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "BGM:001";
            item.Name = "bgm_001";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "BGM:002";
            item.Name = "bgm_002";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "BGM:003";
            item.Name = "bgm_003";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "BGM:004";
            item.Name = "bgm_004";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "BGM:005";
            item.Name = "bgm_005";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            // Last BGM row. Tem("BGM", "007") builds "BGM:007", which is absent, and returns null.
            item = new SoundTemplate();
            item.key = "BGM:006";
            item.Name = "bgm_006";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // The Common rows have no scene number. Lis("Common") returns these five.
            // "Common:button" holds the single clip "button", while "P001:button" and
            // "P011:button" hold four alternatives.
            item = new SoundTemplate();
            item.key = "Common:button";
            item.Name = "button";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "Common:click_ding";
            // Five clip names packed into one string with ':'. That is the same character that
            // splits key segments, but only keys are parsed for lookup, so Lis and Tem are
            // unaffected by it.
            item.Name = "click_ding_1:click_ding_2:click_ding_3:click_ding_4:click_ding_5";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P009:complete_organ" has identical settings. The two are separate rows, so editing
            // one leaves the other unchanged.
            item.key = "Common:complete_organ";
            item.Name = "complete_organ";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "Common:diamond";
            item.Name = "diamond";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("Common", "coin_get") returns this row. Tem("coin_get") alone builds the key
            // "coin_get" and returns null, because every key in the table carries a prefix.
            item.key = "Common:coin_get";
            item.Name = "coin_get";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // The only row in the Effect group and the only one with Volume below 1. Lookups must
            // use the key spelling "coreect" exactly as written.
            item = new SoundTemplate();
            item.key = "Effect:particle_coreect_1";
            item.Name = "particle_coreect_1";
            item.Volume = 0.8f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            // P001 rows start here. Lis("P001") returns every row whose key begins with "P001:",
            // wherever it is listed in this method.
            item = new SoundTemplate();
            item.key = "P001:carbeep";
            item.Name = "carbeep";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            item = new SoundTemplate();
            item.key = "P001:baby_huh";
            item.Name = "baby_huh";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Spoken clips carry "vo-girl-" in both key and Name. This line exists only under
            // P001; P003 has the shorter "vo-girl-dont-be-scared" under its own key.
            item.key = "P001:vo-girl-dont-be-scared-baby-lu";
            item.Name = "vo-girl-dont-be-scared-baby-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Four numbered drop rows, each under its own key. Lis("P001", "care_machine_drop")
            // returns none of them, because the search text "P001:care_machine_drop:" is followed
            // by ':' where the keys continue with "_1" to "_4".
            item.key = "P001:care_machine_drop_1";
            item.Name = "care_machine_drop_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:care_machine_drop_2";
            item.Name = "care_machine_drop_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:care_machine_drop_3";
            item.Name = "care_machine_drop_3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:care_machine_drop_4";
            item.Name = "care_machine_drop_4";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Loops here, one of four looping P001 rows with carwash_bubbles, carwash and air. The
            // P002, P004, P006 and P023 water rows use the same clip without looping.
            item.key = "P001:water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:button";
            // Four button clips in one Name string. "P011:button" repeats the same list, and
            // "P008:button_1" uses just the first clip under its own key.
            item.Name = "button_1:button_2:button_3:button_4";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:vo-girl-your-turn";
            item.Name = "vo-girl-your-turn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_oohhoo is added again under P002, P004, P005 (twice), P006, P007, P010, P015,
            // P020, P021 and P023. Each scene prefix keeps its key distinct.
            item.key = "P001:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Looping row. Lis("P001", "carwash") does not return it, because
            // "P001:carwash_bubbles:" is not prefixed by "P001:carwash:".
            item.key = "P001:carwash_bubbles";
            item.Name = "carwash_bubbles";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The exact key "P001:carwash" is matched by both Tem("P001", "carwash") and
            // Lis("P001", "carwash"). Lis returns only this row, not carwash_bubbles.
            item.key = "P001:carwash";
            item.Name = "carwash";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Loops under this key. "P071:001_air" plays the same clip with IsLoop false.
            item.key = "P001:air";
            item.Name = "air";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_stun also appears under P005, P012 and P020 with the same settings. Each copy
            // is its own row.
            item.key = "P001:baby_stun";
            item.Name = "baby_stun";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // A separate key from "P001:carbeep". Lis("P001", "carbeep") returns only the first
            // one, because "P001:carbeep2:" does not start with "P001:carbeep:".
            item.key = "P001:carbeep2";
            item.Name = "carbeep2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // click_baby rows also exist for P003, P004, P021, P023 and P050, and as
            // "P071:004_click_baby". Lis("P071", "click_baby") misses that last one, because its
            // name segment begins with "004_".
            item.key = "P001:click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:vo-girl-so-cute2";
            item.Name = "vo-girl-so-cute2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_tongue appears again under P002 and P009. P009 also has the numbered
            // baby_tongue_xiuyo_1 to _3, which are different keys and clips.
            item.key = "P001:baby_tongue";
            item.Name = "baby_tongue";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:vo-girl-mmm-smells-fresh";
            item.Name = "vo-girl-mmm-smells-fresh";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P001:baby_wow";
            item.Name = "baby_wow";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The same closing line is registered under P002, P005 and P006. Tem("P001", ...) and
            // Tem("P005", ...) with this name return different instances whose fields are equal.
            item.key = "P001:vo-girl-good-job-lu-is-clean-now";
            item.Name = "vo-girl-good-job-lu-is-clean-now";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P002 rows start here. Clip names already used in P001, such as baby_oho,
            // baby_tongue, baby_oohhoo and water, are added again under the new prefix, so they
            // can share clips while keeping unique keys. None of the P002 rows loops.
            item = new SoundTemplate();
            item.key = "P002:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P021:vo-girl-eiyo" repeats this row with identical settings.
            item.key = "P002:vo-girl-eiyo";
            item.Name = "vo-girl-eiyo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // rip1, rip2 and rip3 are separate keys. Lis("P002", "rip") returns none of them,
            // since "P002:rip:" is not a prefix of "P002:rip1:". P021 defines the same three plus
            // rip3_.
            item.key = "P002:rip1";
            item.Name = "rip1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:baby_niania";
            item.Name = "baby_niania";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The key contains "-ew-" but the clip is "vo-girl-throw-it-away". Callers must look
            // up the key text; P021 registers the same clip under the key "vo-girl-throw-it-away".
            item.key = "P002:vo-girl-ew-throw-it-away";
            item.Name = "vo-girl-throw-it-away";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:rip2";
            item.Name = "rip2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:rip3";
            item.Name = "rip3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:baby_tongue";
            item.Name = "baby_tongue";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The first of three rubbish_throw_05 rows with raised volume. P004 and P017 repeat
            // the 1.5 setting.
            item.key = "P002:rubbish_throw_05";
            item.Name = "rubbish_throw_05";
            // 1.5 is half again the usual 1. The P004 and P017 rows for this clip use the same
            // value, so changing only one would make the clip louder or quieter in one scene than
            // in the others.
            item.Volume = 1.5f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:vo-girl-shake-it";
            item.Name = "vo-girl-shake-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // pour_1 is also used by "P021:pour_1" with the same settings.
            item.key = "P002:pour_1";
            item.Name = "pour_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:thunder";
            item.Name = "thunder";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:electricity";
            item.Name = "electricity";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:baby_hannnnn";
            item.Name = "baby_hannnnn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Does not loop in this scene, unlike "P001:water" and "P003:water", even though Name
            // is the same.
            item.key = "P002:water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:magic";
            item.Name = "magic";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:baby_houpapa";
            item.Name = "baby_houpapa";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // vail_rub recurs with identical settings under P006, P007, P010, P016, P017, P021 and
            // P023; each is an independent row.
            item.key = "P002:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The same spoken line is registered under P005 and P006.
            item.key = "P002:vo-girl-brush-her-hair-please";
            item.Name = "vo-girl-brush-her-hair-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // comb also appears under P003, P004, P005 and P006.
            item.key = "P002:comb";
            item.Name = "comb";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_mama2 is repeated under P004, P006, P009, P013, P016 and P023. Tem("P013",
            // "baby_mama2") reaches that scene's copy, not this one.
            item.key = "P002:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P002:vo-girl-good-job-lu-is-clean-now";
            item.Name = "vo-girl-good-job-lu-is-clean-now";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P003 rows start here. Only water and soapbubble loop in this group.
            item = new SoundTemplate();
            item.key = "P003:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:vo-girl-dont-be-scared";
            item.Name = "vo-girl-dont-be-scared";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Loops, like "P001:water". The same clip stays non-looping in P002, P004, P006 and
            // P023.
            item.key = "P003:water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:vo-girl-which-soap-will-you-use";
            item.Name = "vo-girl-which-soap-will-you-use";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Loops under P003 only. "P004:soapbubble" and "P023:soapbubble" use the same clip
            // with IsLoop false.
            item.key = "P003:soapbubble";
            item.Name = "soapbubble";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:baby_bubabubabubabi";
            item.Name = "baby_bubabubabubabi";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // wind_1 is also used by "P004:wind_1". P010 and P017 use the different clips wind_3
            // and wind2.
            item.key = "P003:wind_1";
            item.Name = "wind_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:vo-girl-stay-still-baby-lu";
            item.Name = "vo-girl-stay-still-baby-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // shavercut_1 and shavercut_2 are separate keys. P007 reuses only shavercut_1, under
            // "P007:shavercut_1".
            item.key = "P003:shavercut_1";
            item.Name = "shavercut_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:shavercut_2";
            item.Name = "shavercut_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P003", "cut") builds "P003:cut" and finds this row. Lis("P003", "cut") also
            // returns only this row, because no other P003 key has "cut" as a whole segment.
            item.key = "P003:cut";
            item.Name = "cut";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:comb";
            item.Name = "comb";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:baby_hannnnn";
            item.Name = "baby_hannnnn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:vo-girl-wow-nice-haircut-now-lets-color-hair";
            item.Name = "vo-girl-wow-nice-haircut-now-lets-color-hair";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P003", "scrawl") returns this row; no other scene defines the scrawl clip.
            item.key = "P003:scrawl";
            item.Name = "scrawl";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:baby_wow";
            item.Name = "baby_wow";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P003:vo-girl-you-did-good-job-lu-looks-very-nice";
            item.Name = "vo-girl-you-did-good-job-lu-looks-very-nice";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P004 rows start here. None of them loops, including water and soapbubble, which loop
            // under P001 and P003.
            item = new SoundTemplate();
            item.key = "P004:baby_ha";
            item.Name = "baby_ha";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Second rubbish_throw_05 row at 1.5. Keep it in step with the P002 and P017 rows.
            item.key = "P004:rubbish_throw_05";
            item.Name = "rubbish_throw_05";
            item.Volume = 1.5f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // rubbish_throw_04 stays at Volume 1 here and under P012, P017 and P018; only _05 is
            // raised.
            item.key = "P004:rubbish_throw_04";
            item.Name = "rubbish_throw_04";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_oh";
            item.Name = "baby_oh";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P004", "water_little") returns this row. Tem("P004", "water", "little") builds
            // "P004:water:little" and returns null.
            item.key = "P004:water_little";
            item.Name = "water_little";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:vo-girl-oops-can-you-wipe-it";
            item.Name = "vo-girl-oops-can-you-wipe-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // wipe_glass is also used by "P006:wipe_glass".
            item.key = "P004:wipe_glass";
            item.Name = "wipe_glass";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_han";
            item.Name = "baby_han";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:vo-girl-use-sponge";
            item.Name = "vo-girl-use-sponge";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:soapbubble";
            item.Name = "soapbubble";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // One of the four rows whose MutexSoundID names its own key. The value below is
            // exactly the key string of this row.
            item.key = "P004:vo-girl-look-its-an-elephant-shower";
            item.Name = "vo-girl-look-its-an-elephant-shower";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "P004:vo-girl-look-its-an-elephant-shower";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Not looping, and separate from "P004:water_little"; Tem("P004", "water") returns
            // only this row.
            item.key = "P004:water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:wind_1";
            item.Name = "wind_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:comb";
            item.Name = "comb";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:vo-girl-good-job-they-both-are-clean-now-elephant";
            item.Name = "vo-girl-good-job-they-both-are-clean-now-elephant";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P004:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P005 rows start here. The group has two suffixed twins, vo-girl-turn-it-on_ and
            // baby_oohhoo_, and the only row in the table that sets MutexAndStopSoundID.
            item = new SoundTemplate();
            item.key = "P005:baby_niania";
            item.Name = "baby_niania";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:vo-girl-turn-it-on";
            item.Name = "vo-girl-turn-it-on";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:shampoclick";
            item.Name = "shampoclick";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            // The only row in the whole table with MutexAndStopSoundID set, and it names its own
            // key. "P012:shampoclick" uses the same clip with both ID fields empty.
            item.MutexAndStopSoundID = "P005:shampoclick";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // dididididi appears again as "P012:dididididi" with the same settings.
            item.key = "P005:dididididi";
            item.Name = "dididididi";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The trailing '_' gives a second row for vo-girl-turn-it-on its own key. Lis("P005",
            // "vo-girl-turn-it-on") returns only the unsuffixed row, since
            // "P005:vo-girl-turn-it-on_:" does not start with "P005:vo-girl-turn-it-on:".
            // Tem("P005", "vo-girl-turn-it-on_") reaches this one.
            item.key = "P005:vo-girl-turn-it-on_";
            item.Name = "vo-girl-turn-it-on";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:switch_click";
            item.Name = "switch_click";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Non-looping under this key. The P071 machine rows that loop use the different clips
            // machine_circle and machine_work.
            item.key = "P005:machine_running_1";
            item.Name = "machine_running_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:soapbubble2";
            item.Name = "soapbubble2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:baby_stun";
            item.Name = "baby_stun";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The same clip is registered as "P071:005_mama_huh".
            item.key = "P005:mama_huh";
            item.Name = "mama_huh";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:vo-girl-mama-panda-is-not-happy";
            item.Name = "vo-girl-mama-panda-is-not-happy";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same suffix scheme as vo-girl-turn-it-on_: a second baby_oohhoo row in P005,
            // reachable as Tem("P005", "baby_oohhoo_").
            item.key = "P005:baby_oohhoo_";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:vo-girl-brush-her-hair-please";
            item.Name = "vo-girl-brush-her-hair-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:comb";
            item.Name = "comb";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:vo-girl-good-job-lu-is-clean-now";
            item.Name = "vo-girl-good-job-lu-is-clean-now";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P005:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P006 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P006:baby_houpapa";
            item.Name = "baby_houpapa";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // done_1 and done_2 are separate keys. "P007:done_2" reuses only the second.
            item.key = "P006:done_1";
            item.Name = "done_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:playwater";
            item.Name = "playwater";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:vo-girl-shes-such-naught-baby";
            item.Name = "vo-girl-shes-such-naught-baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:wipe_glass";
            item.Name = "wipe_glass";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:baby_ha";
            item.Name = "baby_ha";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:done_2";
            item.Name = "done_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:baby_bubabubabubabi";
            item.Name = "baby_bubabubabubabi";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:vo-girl-shower-time";
            item.Name = "vo-girl-shower-time";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same clip as "P001:water" but with IsLoop false.
            item.key = "P006:water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:baby_cry_smile";
            item.Name = "baby_cry_smile";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P023:vo-girl-much-better" repeats this line with the same settings.
            item.key = "P006:vo-girl-much-better";
            item.Name = "vo-girl-much-better";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:vo-girl-brush-her-hair-please";
            item.Name = "vo-girl-brush-her-hair-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:comb";
            item.Name = "comb";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P006:vo-girl-good-job-lu-is-clean-now";
            item.Name = "vo-girl-good-job-lu-is-clean-now";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P007 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P007:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vo-girl-baby-lu-loves-bamboo";
            item.Name = "vo-girl-baby-lu-loves-bamboo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:bowl_move";
            item.Name = "bowl_move";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vo-girl-put-it-in-bowl-please";
            item.Name = "vo-girl-put-it-in-bowl-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // click_bamboo and release_bamboo are two keys with no shared whole segment, so
            // Lis("P007", "bamboo") returns neither of them.
            item.key = "P007:click_bamboo";
            item.Name = "click_bamboo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:release_bamboo";
            item.Name = "release_bamboo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Reuses the P003 shaver clip under a P007 key, so Tem("P007", "shavercut_1") and
            // Tem("P003", "shavercut_1") return different rows.
            item.key = "P007:shavercut_1";
            item.Name = "shavercut_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vo-girl-great-now-blend-it";
            item.Name = "vo-girl-great-now-blend-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:machine_stir";
            item.Name = "machine_stir";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:baby_wow";
            item.Name = "baby_wow";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vo-girl-add-few-raspberries";
            item.Name = "vo-girl-add-few-raspberries";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:done_2";
            item.Name = "done_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vo-girl-she-cant-wait-to-try-it";
            item.Name = "vo-girl-she-cant-wait-to-try-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_eat is also defined for P012 and P013. P010 has the different key and clip
            // baby_eat_xiuyo.
            item.key = "P007:baby_eat";
            item.Name = "baby_eat";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:bowl_putdown";
            item.Name = "bowl_putdown";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vo-girl-looks-like-it-was-delicious";
            item.Name = "vo-girl-looks-like-it-was-delicious";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P007:baby_ha";
            item.Name = "baby_ha";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // P021 registers the same long closing line under its own prefix.
            item.key = "P007:vo-girl-good-job-you-really-know-how-to-take-care-of-baby";
            item.Name = "vo-girl-good-job-you-really-know-how-to-take-care-of-baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P008 rows start here. baby_hulululu does not loop in this scene, unlike under P011.
            item = new SoundTemplate();
            item.key = "P008:baby_hulululu";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:baby_niania";
            item.Name = "baby_niania";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:baby_hannnnn";
            item.Name = "baby_hannnnn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:vo-girl-shes-not-eating-without-toy";
            item.Name = "vo-girl-shes-not-eating-without-toy";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The single clip button_1 under the key button_1. P001 and P011 instead put four
            // button clips behind the key button.
            item.key = "P008:button_1";
            item.Name = "button_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:vo-girl-great-now-you-can-feed-her";
            item.Name = "vo-girl-great-now-you-can-feed-her";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The only looping row in P008.
            item.key = "P008:toy_sound";
            item.Name = "toy_sound";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P010:vo-girl-click-it" repeats this row.
            item.key = "P008:vo-girl-click-it";
            item.Name = "vo-girl-click-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_chew_1 and baby_chew_2 are separate keys; Lis("P008", "baby_chew") returns
            // neither.
            item.key = "P008:baby_chew_1";
            item.Name = "baby_chew_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:baby_chew_2";
            item.Name = "baby_chew_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:baby_ha";
            item.Name = "baby_ha";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P008:vo-girl-good-job-lu-is-strong-and-happy";
            item.Name = "vo-girl-good-job-lu-is-strong-and-happy";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P009 rows start here. The clip baby_hulululu appears three times, under
            // baby_hulululu, baby_hulululu_1 and baby_hulululu_2, none of them looping.
            // Lis("P009", "baby_hulululu") returns only the unsuffixed row.
            item = new SoundTemplate();
            item.key = "P009:baby_hulululu";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P009", "baby_hulululu", "1") builds "P009:baby_hulululu:1", which is not this
            // key. The suffix must be passed inside the name, as Tem("P009", "baby_hulululu_1").
            item.key = "P009:baby_hulululu_1";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:vo-girl-looks-tasty";
            item.Name = "vo-girl-looks-tasty";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Three numbered xiuyo rows, each its own key, next to the plain "P009:baby_tongue".
            // Lis("P009", "baby_tongue") returns only the plain one.
            item.key = "P009:baby_tongue_xiuyo_1";
            item.Name = "baby_tongue_xiuyo_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:baby_tongue_xiuyo_2";
            item.Name = "baby_tongue_xiuyo_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:baby_tongue_xiuyo_3";
            item.Name = "baby_tongue_xiuyo_3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:ice_broken";
            item.Name = "ice_broken";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:baby_tongue";
            item.Name = "baby_tongue";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:vo-girl-it-was-too-cold";
            item.Name = "vo-girl-it-was-too-cold";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The only looping row in P009.
            item.key = "P009:baby_feelcold";
            item.Name = "baby_feelcold";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same settings as "Common:complete_organ" but a different key, so scene code that
            // asks for the P009 prefix gets this copy.
            item.key = "P009:complete_organ";
            item.Name = "complete_organ";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The same five click_ding clips as "Common:click_ding". P020 and P022 repeat the list
            // under their own keys.
            item.key = "P009:click_ding";
            item.Name = "click_ding_1:click_ding_2:click_ding_3:click_ding_4:click_ding_5";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Second suffixed copy of baby_hulululu in P009, reachable only by the exact key
            // "P009:baby_hulululu_2".
            item.key = "P009:baby_hulululu_2";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P009:vo-girl-hmm-lu-is-still-hungry";
            item.Name = "vo-girl-hmm-lu-is-still-hungry";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P010 rows start here. Only the suffixed baby_hulululu_ row loops.
            item = new SoundTemplate();
            item.key = "P010:baby_hulululu";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:vo-girl-are-you-sure";
            item.Name = "vo-girl-are-you-sure";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:baby_smell";
            item.Name = "baby_smell";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:vo-girl-click-it";
            item.Name = "vo-girl-click-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:baby_eat_xiuyo";
            item.Name = "baby_eat_xiuyo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The key reads "babybaby_gargle", while the clip is "baby_gargle". Lookups must use
            // the key text; P011 uses the same pairing.
            item.key = "P010:babybaby_gargle";
            item.Name = "baby_gargle";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:vo-girl-oh-no";
            item.Name = "vo-girl-oh-no";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P010", "train_didi") builds "P010:train_didi" and returns this row.
            item.key = "P010:train_didi";
            item.Name = "train_didi";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:vo-girl-help-her-please";
            item.Name = "vo-girl-help-her-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:wind_3";
            item.Name = "wind_3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:vo-girl-poor-baby";
            item.Name = "vo-girl-poor-baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The same line is registered under P011 and P013.
            item.key = "P010:vo-girl-this-food-is-not-for-babies";
            item.Name = "vo-girl-this-food-is-not-for-babies";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P010:baby_niania";
            item.Name = "baby_niania";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Suffixed twin of "P010:baby_hulululu". This one loops and the unsuffixed row does
            // not, so choosing the key chooses the loop behaviour.
            item.key = "P010:baby_hulululu_";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P011 rows start here. Both baby_hulululu rows in this scene loop, unlike P008, P009
            // and the unsuffixed P010 row.
            item = new SoundTemplate();
            item.key = "P011:baby_hulululu";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:vo-girl-soda";
            item.Name = "vo-girl-soda";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:baby_drink";
            item.Name = "baby_drink";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same key-and-clip pairing as "P010:babybaby_gargle".
            item.key = "P011:babybaby_gargle";
            item.Name = "baby_gargle";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:vo-girl-help-lu-burp";
            item.Name = "vo-girl-help-lu-burp";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_burp, baby_burp2 (P012) and baby_burp3 (P018) are three different clips under
            // three keys.
            item.key = "P011:baby_burp";
            item.Name = "baby_burp";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:vo-girl-pop-bubbles";
            item.Name = "vo-girl-pop-bubbles";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same four-clip list as "P001:button".
            item.key = "P011:button";
            item.Name = "button_1:button_2:button_3:button_4";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P011:vo-girl-this-food-is-not-for-babies";
            item.Name = "vo-girl-this-food-is-not-for-babies";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Loops like "P011:baby_hulululu"; the two rows differ only in key.
            item.key = "P011:baby_hulululu_";
            item.Name = "baby_hulululu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P012 rows start here. The thirteen topping voice rows that follow are separate keys.
            // Lis("P012", "vo-girl") selects none of them, because "vo-girl" is not a whole
            // segment, so Lis("P012") is the narrowest prefix query that includes them.
            item = new SoundTemplate();
            item.key = "P012:vo-girl-baby-lu-wants-pizza-choose-toppings-please";
            item.Name = "vo-girl-baby-lu-wants-pizza-choose-toppings-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-arugula";
            // Tem("P012", "vo-girl-arugula") builds "P012:vo-girl-arugula" and returns this row.
            item.Name = "vo-girl-arugula";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-salami";
            item.Name = "vo-girl-salami";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-cheese";
            item.Name = "vo-girl-cheese";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-onion";
            item.Name = "vo-girl-onion";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-tomato";
            item.Name = "vo-girl-tomato";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-ham";
            item.Name = "vo-girl-ham";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-paprika";
            item.Name = "vo-girl-paprika";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-pineapple";
            item.Name = "vo-girl-pineapple";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-anchovies";
            item.Name = "vo-girl-anchovies";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-shrimps";
            item.Name = "vo-girl-shrimps";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-banana";
            item.Name = "vo-girl-banana";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-basil";
            item.Name = "vo-girl-basil";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-olives";
            item.Name = "vo-girl-olives";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P012", "trash") returns this row. The rubbish_throw rows are unrelated keys.
            item.key = "P012:trash";
            item.Name = "trash";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-put-on-some-sauce";
            item.Name = "vo-girl-put-on-some-sauce";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same clip as "P005:shampoclick", but with both ID fields empty.
            item.key = "P012:shampoclick";
            item.Name = "shampoclick";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:dididididi";
            item.Name = "dididididi";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-now-wait-little-bit";
            item.Name = "vo-girl-now-wait-little-bit";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:clock_tick_ding";
            item.Name = "clock_tick_ding";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // pizzasomoke_1 and pizzasomoke_2 are separate keys. The spelling "somoke" must be
            // used as written in Tem calls.
            item.key = "P012:pizzasomoke_1";
            item.Name = "pizzasomoke_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Second smoke row; Lis("P012", "pizzasomoke") returns neither of the numbered rows.
            item.key = "P012:pizzasomoke_2";
            item.Name = "pizzasomoke_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // rubbish_throw_04 at Volume 1, matching P004, P017 and P018.
            item.key = "P012:rubbish_throw_04";
            item.Name = "rubbish_throw_04";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:baby_eat";
            item.Name = "baby_eat";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:baby_stun";
            item.Name = "baby_stun";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_burp2 is used only under this P012 key.
            item.key = "P012:baby_burp2";
            item.Name = "baby_burp2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_smile_heihei is also registered as "P015:baby_smile_heihei".
            item.key = "P012:baby_smile_heihei";
            item.Name = "baby_smile_heihei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P012:vo-girl-good-job-she-liked-it-very-much";
            item.Name = "vo-girl-good-job-she-liked-it-very-much";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P013 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P013:vo-girl-first-peel-it";
            item.Name = "vo-girl-first-peel-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The key name "click" carries the clip "button", the same clip as "Common:button".
            // Tem("P013", "click") returns this row.
            item.key = "P013:click";
            item.Name = "button";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:pare_sound";
            item.Name = "pare_sound";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:vo-girl-now-slice-it-please";
            item.Name = "vo-girl-now-slice-it-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // knifeclick and knifecut are two distinct keys.
            item.key = "P013:knifeclick";
            item.Name = "knifeclick";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:knifecut";
            item.Name = "knifecut";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:baby_han";
            item.Name = "baby_han";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // rubbish_throw_06 and rubbish_throw_02 in this scene both stay at Volume 1, like
            // their P017 copies.
            item.key = "P013:rubbish_throw_06";
            item.Name = "rubbish_throw_06";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:baby_eat";
            item.Name = "baby_eat";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:vo-girl-oops-it-was-too-sour";
            item.Name = "vo-girl-oops-it-was-too-sour";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:baby_dedadedededa";
            item.Name = "baby_dedadedededa";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:rubbish_throw_02";
            item.Name = "rubbish_throw_02";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_drink is also defined under P011 and P018.
            item.key = "P013:baby_drink";
            item.Name = "baby_drink";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:vo-girl-this-food-is-not-for-babies";
            item.Name = "vo-girl-this-food-is-not-for-babies";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P013:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P014 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P014:vo-girl-what-mess";
            item.Name = "vo-girl-what-mess";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P014", "door_move") builds "P014:door_move" and returns this row.
            item.key = "P014:door_move";
            item.Name = "door_move";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:vo-girl-pair-those-shoes";
            item.Name = "vo-girl-pair-those-shoes";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:vo-girl-encourage";
            // Five encourage clips packed into one Name with ':'. The single key
            // "P014:vo-girl-encourage" stands for all five; unlike the P019 row of the same name,
            // its MutexSoundID is empty.
            item.Name = "vo-girl-encourage-great_particle:vo-girl-encourage-wuhu_particle:vo-girl-encourage-yes_particle:vo-girl-encourage-super_particle:vo-girl-encourage-awesome_particle";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:vo-girl-hmm-where-should-these-go";
            item.Name = "vo-girl-hmm-where-should-these-go";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:vo-girl-can-you-do-more";
            item.Name = "vo-girl-can-you-do-more";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:baby_wow";
            item.Name = "baby_wow";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // draweropen and drawerclose are independent keys with identical settings.
            item.key = "P014:draweropen";
            item.Name = "draweropen";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:drawerclose";
            item.Name = "drawerclose";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:vo-girl-now-put-gloves-to-their-places";
            item.Name = "vo-girl-now-put-gloves-to-their-places";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:vo-girl-pair-socks-please";
            item.Name = "vo-girl-pair-socks-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P014:baby_han";
            item.Name = "baby_han";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The same closing line is registered under P017 and P023.
            item.key = "P014:vo-girl-you-did-good-job-thank-you";
            item.Name = "vo-girl-you-did-good-job-thank-you";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P015 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P015:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:vo-girl-lu-are-you-ready-turn-it-on";
            item.Name = "vo-girl-lu-are-you-ready-turn-it-on";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // scrubber_button, scrubber_1 and scrubber_2 are three keys. Lis("P015", "scrubber")
            // returns none of them, because each continues with '_' after "scrubber".
            item.key = "P015:scrubber_button";
            item.Name = "scrubber_button";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:scrubber_1";
            item.Name = "scrubber_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:scrubber_2";
            item.Name = "scrubber_2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:baby_aa";
            item.Name = "baby_aa";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:vo-girl-dont-worry-lu";
            item.Name = "vo-girl-dont-worry-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:vo-girl-uh-what-ride";
            item.Name = "vo-girl-uh-what-ride";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:vo-girl-now-lets-use-hairdryer";
            item.Name = "vo-girl-now-lets-use-hairdryer";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // dryerblow is a single non-looping row used only by P015.
            item.key = "P015:dryerblow";
            item.Name = "dryerblow";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P016" registers the same long line under its own prefix.
            item.key = "P015:vo-girl-oh-wow-its-so-much-better-now-thank-you";
            item.Name = "vo-girl-oh-wow-its-so-much-better-now-thank-you";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P015:baby_smile_heihei";
            item.Name = "baby_smile_heihei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P016 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P016:vo-girl-eiyo-throw-it-away";
            item.Name = "vo-girl-eiyo-throw-it-away";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The capital 'S' is part of the key. Tem("P016", "spring") misses this row, and
            // "P023:spring" is spelled in lower case.
            item.key = "P016:Spring";
            item.Name = "Spring";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P016", "throw_shit") returns this row; no other scene uses the clip.
            item.key = "P016:throw_shit";
            item.Name = "throw_shit";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:machine_water_car";
            item.Name = "machine_water_car";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:baby_smile_stupid";
            item.Name = "baby_smile_stupid";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:baby_smile_hehihijiji";
            item.Name = "baby_smile_hehihijiji";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:vo-girl-wipe-it-please";
            item.Name = "vo-girl-wipe-it-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P016:vo-girl-oh-wow-its-so-much-better-now-thank-you";
            item.Name = "vo-girl-oh-wow-its-so-much-better-now-thank-you";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P017 rows start here. rubbish_throw_01 through _06 follow as six keys, and only _05
            // has Volume 1.5.
            item = new SoundTemplate();
            item.key = "P017:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:vo-girl-eiyo-what-mess-throw-trash-away";
            item.Name = "vo-girl-eiyo-what-mess-throw-trash-away";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Lis("P017", "rubbish_throw") returns none of the six numbered rows, since each key
            // continues with '_' and a digit where the search text ends in ':'.
            item.key = "P017:rubbish_throw_01";
            item.Name = "rubbish_throw_01";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:rubbish_throw_02";
            item.Name = "rubbish_throw_02";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:rubbish_throw_03";
            item.Name = "rubbish_throw_03";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:rubbish_throw_04";
            item.Name = "rubbish_throw_04";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:rubbish_throw_05";
            item.Name = "rubbish_throw_05";
            // Third rubbish_throw_05 row at 1.5. Change it together with the P002 and P004 rows,
            // or the clip's loudness will differ between scenes.
            item.Volume = 1.5f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:rubbish_throw_06";
            item.Name = "rubbish_throw_06";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:vo-girl-dont-be-scared-lu-lets-vacuum-floor";
            item.Name = "vo-girl-dont-be-scared-lu-lets-vacuum-floor";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // machinewind and wind2 are separate clips and keys, distinct from the wind_1 and
            // wind_3 rows of other scenes.
            item.key = "P017:machinewind";
            item.Name = "machinewind";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:wind2";
            item.Name = "wind2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:vo-girl-great-now-lets-get-rid-of-these-spots";
            item.Name = "vo-girl-great-now-lets-get-rid-of-these-spots";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // water_spray is a different key from water, so Lis("P017", "water") returns nothing
            // in this scene.
            item.key = "P017:water_spray";
            item.Name = "water_spray";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:vo-girl-you-are-so-dusty-lu";
            item.Name = "vo-girl-you-are-so-dusty-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:baby_ha";
            item.Name = "baby_ha";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P017:vo-girl-you-did-good-job-thank-you";
            item.Name = "vo-girl-you-did-good-job-thank-you";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            // P018 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P018:baby_cry";
            item.Name = "baby_cry";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P018:vo-girl-warm-milk";
            item.Name = "vo-girl-warm-milk";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P018:rubbish_throw_04";
            item.Name = "rubbish_throw_04";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P018:baby_drink";
            item.Name = "baby_drink";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_burp3 is used only here.
            item.key = "P018:baby_burp3";
            item.Name = "baby_burp3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P018:vo-girl-goodnight-baby-lu";
            item.Name = "vo-girl-goodnight-baby-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P022:baby_snore" uses the same clip with the same settings.
            item.key = "P018:baby_snore";
            item.Name = "baby_snore";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P018", "click_sheep") returns this row.
            item.key = "P018:click_sheep";
            item.Name = "click_sheep";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P018:baby_hannnnn";
            item.Name = "baby_hannnnn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // "P022:vo-girl-good-job-lu-is-sleeping" repeats this row.
            item.key = "P018:vo-girl-good-job-lu-is-sleeping";
            item.Name = "vo-girl-good-job-lu-is-sleeping";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P019 rows start here. The group holds one row with a multi-ID MutexSoundID and one
            // row that names itself.
            item = new SoundTemplate();
            item.key = "P019:vo-girl-dress-up-baby-lu";
            item.Name = "vo-girl-dress-up-baby-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P019:vo-girl-encourage";
            // Nine encourage clips in one Name, separated by ':'. The row is reached with the
            // single key "P019:vo-girl-encourage".
            item.Name = "vo-girl-encourage-nice-color:vo-girl-encourage-lovely:vo-girl-encourage-she-looks-adorable:vo-girl-encourage-you-got-style:vo-girl-wow-you-looks-great:vo-girl-encourage-so-cute3:vo-girl-encourage-ihihihi:vo-girl-encourage-are-you-stylist:vo-girl-encourage";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            // The only ID field in the table that holds several IDs. They are separated by ',',
            // unlike Name, which uses ':' between clips.
            item.MutexSoundID = "P019:vo-girl-encourage-nice-color,P019:vo-girl-encourage-lovely,P019:vo-girl-encourage-she-looks-adorable,P019:vo-girl-encourage-you-got-style,P019:vo-girl-wow-you-looks-great,P019:vo-girl-encourage-so-cute3,P019:vo-girl-encourage-ihihihi,P019:vo-girl-enc";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The suffixes _1 and _2 give two single-clip encourage rows their own keys.
            // Lis("P019", "vo-girl-encourage") returns only the nine-clip row above, because
            // "P019:vo-girl-encourage_1:" does not start with "P019:vo-girl-encourage:".
            item.key = "P019:vo-girl-encourage_1";
            item.Name = "vo-girl-encourage-nice-glasses";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P019:vo-girl-encourage_2";
            item.Name = "vo-girl-encourage-beaitiful-skirt";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // One of the four self-naming MutexSoundID rows. The value equals this row's key
            // exactly.
            item.key = "P019:buyOk";
            item.Name = "buyOk";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "P019:buyOk";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P020 rows start here. babybaby_sing, guitarrock and drumbeat are the three looping
            // rows.
            item = new SoundTemplate();
            item.key = "P020:baby_cry";
            item.Name = "baby_cry";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P020:guitar";
            item.Name = "guitar";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P020:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The key reads "babybaby_sing", while the clip is "baby_sing". It loops, and lookups
            // must use the key text.
            item.key = "P020:babybaby_sing";
            item.Name = "baby_sing";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // guitar and guitarrock are separate keys. Lis("P020", "guitar") returns only the
            // non-looping guitar row.
            item.key = "P020:guitarrock";
            item.Name = "guitarrock";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P020:drumbeat";
            item.Name = "drumbeat";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same five click_ding clips as the Common, P009 and P022 rows.
            item.key = "P020:click_ding";
            item.Name = "click_ding_1:click_ding_2:click_ding_3:click_ding_4:click_ding_5";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P020:baby_stun";
            item.Name = "baby_stun";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P020:vo-girl-rock-and-roll";
            item.Name = "vo-girl-rock-and-roll";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P020:vo-girl-hm-shes-still-awake";
            item.Name = "vo-girl-hm-shes-still-awake";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P021 rows start here; none of them loops. rip1 to rip3 and pour_1 repeat P002 clips
            // under this prefix.
            item = new SoundTemplate();
            item.key = "P021:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:vo-girl-eiyo";
            item.Name = "vo-girl-eiyo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:rip1";
            item.Name = "rip1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:rip2";
            item.Name = "rip2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Here key and clip are both "vo-girl-throw-it-away", while P002 stores the same clip
            // under a key containing "-ew-".
            item.key = "P021:vo-girl-throw-it-away";
            item.Name = "vo-girl-throw-it-away";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:rip3";
            item.Name = "rip3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:baby_hannnnn";
            item.Name = "baby_hannnnn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:vo-girl-sprinkle-some-powder";
            item.Name = "vo-girl-sprinkle-some-powder";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:pour_1";
            item.Name = "pour_1";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_fartsound_smile and "P023:baby_fartsound" are different clips under different
            // keys.
            item.key = "P021:baby_fartsound_smile";
            item.Name = "baby_fartsound_smile";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:vo-girl-great-now-lets-put-the-clean-diper-on";
            item.Name = "vo-girl-great-now-lets-put-the-clean-diper-on";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Suffixed twin of "P021:rip3" with the same clip. Tem("P021", "rip3_") reaches it,
            // and Lis("P021", "rip3") returns only the unsuffixed row.
            item.key = "P021:rip3_";
            item.Name = "rip3";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:vo-girl-dont-forget-the-straps";
            item.Name = "vo-girl-dont-forget-the-straps";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:baby_ha";
            item.Name = "baby_ha";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P021:vo-girl-good-job-you-really-know-how-to-take-care-of-baby";
            item.Name = "vo-girl-good-job-you-really-know-how-to-take-care-of-baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P022 rows start here; none of them loops.
            item = new SoundTemplate();
            item.key = "P022:baby_cry";
            item.Name = "baby_cry";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P022:vo-girl-turn-it-on";
            item.Name = "vo-girl-turn-it-on";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // click_button_switch is distinct from "P005:switch_click" and
            // "P023:switch_in_open_pull"; each is its own clip and key.
            item.key = "P022:click_button_switch";
            item.Name = "click_button_switch";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P022:vo-girl-goodnight-baby-lu";
            item.Name = "vo-girl-goodnight-baby-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P022:baby_snore";
            item.Name = "baby_snore";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Not looping under this key.
            item.key = "P022:sleepsong";
            item.Name = "sleepsong";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P022", "boom") returns this row.
            item.key = "P022:boom";
            item.Name = "boom";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P022:click_ding";
            item.Name = "click_ding_1:click_ding_2:click_ding_3:click_ding_4:click_ding_5";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P022:baby_hannnnn";
            item.Name = "baby_hannnnn";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P022:vo-girl-good-job-lu-is-sleeping";
            item.Name = "vo-girl-good-job-lu-is-sleeping";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            // P023 rows start here. The lower-case "spring" key differs from "P016:Spring", and
            // lookups are case-sensitive.
            item = new SoundTemplate();
            item.key = "P023:spring";
            item.Name = "spring";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_makeshit";
            item.Name = "baby_makeshit";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-can-you-help-her";
            item.Name = "vo-girl-can-you-help-her";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_fartsound";
            item.Name = "baby_fartsound";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_oohhoo";
            item.Name = "baby_oohhoo";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_niania";
            item.Name = "baby_niania";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:switch_in_open_pull";
            item.Name = "switch_in_open_pull";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-flush-it-please";
            item.Name = "vo-girl-flush-it-please";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P023", "flushwater") returns this row. Lis("P023", "water") returns only
            // "P023:water", since "flushwater" is a different whole segment.
            item.key = "P023:flushwater";
            item.Name = "flushwater";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_wow";
            item.Name = "baby_wow";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-much-better";
            item.Name = "vo-girl-much-better";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-lu-you-must-wash-your-hands";
            item.Name = "vo-girl-lu-you-must-wash-your-hands";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same clip as the looping "P003:soapbubble", but it does not loop here.
            item.key = "P023:soapbubble";
            item.Name = "soapbubble";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-both-sides";
            item.Name = "vo-girl-both-sides";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-great-now-rinse-it";
            item.Name = "vo-girl-great-now-rinse-it";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Non-looping, like the P002, P004 and P006 water rows.
            item.key = "P023:water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-almost-done";
            item.Name = "vo-girl-almost-done";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vail_rub";
            item.Name = "vail_rub";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:baby_mama2";
            item.Name = "baby_mama2";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P023:vo-girl-you-did-good-job-thank-you";
            item.Name = "vo-girl-you-did-good-job-thank-you";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            // The P040 to P053 groups are short. "P040:yeah" and "P052:yeah" each name their own
            // key in MutexSoundID.
            item = new SoundTemplate();
            item.key = "P040:baby_mama";
            item.Name = "baby_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P040:vo-girl-come-back-everday-and-get-more-coins";
            item.Name = "vo-girl-come-back-everday-and-get-more-coins";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P040:yeah";
            item.Name = "yeah";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            // The value equals this row's key; "P052:yeah" follows the same pattern under its own
            // prefix.
            item.MutexSoundID = "P040:yeah";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // P050 rows start here. Lis("P050") returns these six; click_title and title are
            // different keys.
            item.key = "P050:title";
            item.Name = "title";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P050:click_title";
            item.Name = "click_title";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P050:click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P050:click_mama";
            item.Name = "click_mama";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P050:click_ball";
            item.Name = "click_ball";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P050:click_milkbottle";
            item.Name = "click_milkbottle";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // P051 has two rows; Lis("P051") returns just these.
            item.key = "P051:baby_bubabubabubabi";
            item.Name = "baby_bubabubabubabi";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P051:vo-girl-take-care-of-little-lu";
            item.Name = "vo-girl-take-care-of-little-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // P052 rows start here, ending with the second self-naming yeah row.
            item.key = "P052:vo-girl-play-more-and-get-more-trophies";
            item.Name = "vo-girl-play-more-and-get-more-trophies";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P052:duang";
            item.Name = "duang";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P052:down_dada";
            item.Name = "down_dada";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P052:yeah";
            item.Name = "yeah";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            // Names "P052:yeah", this row's own key, not the P040 row of the same name.
            item.MutexSoundID = "P052:yeah";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // The single P053 row; Lis("P053") returns a list of one.
            item.key = "P053:vo-girl-watch-video-and-get-coins";
            item.Name = "vo-girl-watch-video-and-get-coins";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);



            item = new SoundTemplate();
            // P071 rows put a number and '_' in front of reused clip names, as in
            // "P071:001_water". The number is not a separate segment, so Lis("P071", "001")
            // returns nothing, and Lis("P071") returns the whole group.
            item.key = "P071:vo-girl-welcome-to-carwash";
            item.Name = "vo-girl-welcome-to-carwash";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Key "P071:001_baby_yiyiyaya" maps to the clip baby_yiyiyaya. Tem("P071",
            // "001_baby_yiyiyaya") is the exact form that finds it.
            item.key = "P071:001_baby_yiyiyaya";
            item.Name = "baby_yiyiyaya";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same clip as "P001:air", but without looping.
            item.key = "P071:001_air";
            item.Name = "air";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Non-looping water row; Tem("P071", "water") returns null, because the key carries
            // the "001_" prefix.
            item.key = "P071:001_water";
            item.Name = "water";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-can-you-bath-elephant-sarah";
            item.Name = "vo-girl-can-you-bath-elephant-sarah";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Tem("P071", "004_click_baby") builds the exact key. Tem("P071", "004", "click_baby")
            // builds "P071:004:click_baby" and returns null.
            item.key = "P071:004_click_baby";
            item.Name = "click_baby";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            //--------- 角色02喂食 ----------

            item = new SoundTemplate();
            // vo-girl-can-you-bathe-little-lu is a different key from
            // vo-girl-can-you-bath-elephant-sarah above; neither is a segment prefix of the other.
            item.key = "P071:vo-girl-can-you-bathe-little-lu";
            item.Name = "vo-girl-can-you-bathe-little-lu";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Same clip as "P005:mama_huh", reached here through the numbered key.
            item.key = "P071:005_mama_huh";
            item.Name = "mama_huh";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // One of the two looping P071 rows, with "P071:015_machine_work".
            item.key = "P071:005_machine_circle";
            item.Name = "machine_circle";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-its-feeding-time";
            item.Name = "vo-girl-its-feeding-time";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-baby-lu-wants-to-taste-lemon";
            item.Name = "vo-girl-baby-lu-wants-to-taste-lemon";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Numbered key for the baby_ayideidei clip, which also appears unnumbered in many P0xx
            // scenes.
            item.key = "P071:013_baby_ayideidei";
            item.Name = "baby_ayideidei";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            //--------- 角色03收拾 ----------

            item = new SoundTemplate();
            item.key = "P071:vo-girl-help-lu-to-clean-her-closet";
            item.Name = "vo-girl-help-lu-to-clean-her-closet";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // baby_oho appears three times in P071, under 014_, 017_ and 021_. Each number keeps
            // the key unique for Dictionary.Add.
            item.key = "P071:014_baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-lets-clean-up-room";
            item.Name = "vo-girl-lets-clean-up-room";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Loops. It shares the "015_" number with "P071:015_baby_aa", but the two are separate
            // keys.
            item.key = "P071:015_machine_work";
            item.Name = "machine_work";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = true;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:015_baby_aa";
            item.Name = "baby_aa";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-can-you-tidy-up-this-mess";
            item.Name = "vo-girl-can-you-tidy-up-this-mess";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Second numbered baby_oho row in P071.
            item.key = "P071:017_baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-lu-is-hungry2";
            item.Name = "vo-girl-can-you-put-her-to-sleep";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);


            //--------- 角色04换衣 ----------

            item = new SoundTemplate();
            // Same clip as the P018, P020 and P022 baby_cry rows, under a numbered key.
            item.key = "P071:018_baby_cry";
            item.Name = "baby_cry";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            item.key = "P071:vo-girl-lets-change-her-diaper";
            item.Name = "vo-girl-lets-change-her-diaper";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

            item = new SoundTemplate();
            // Third numbered baby_oho row, and the last row added by the fill.
            item.key = "P071:021_baby_oho";
            item.Name = "baby_oho";
            item.Volume = 1f;
            item.Delay = 0f;
            item.IsLoop = false;
            item.MutexSoundID = "";
            item.MutexAndStopSoundID = "";
            msData.Add(item.key, item);

        }
        // Returns the shared dictionary itself, not a copy. A caller that adds or removes entries
        // changes what every later Lis and Tem call sees.
        return msData;
    }
    /// <summary>
    /// 精确获得实体, 找不到时返回 null
    /// </summary>
    public static SoundTemplate Tem(params object[] keys)
    {
        // Makes sure the table is filled before the exact lookup, as Lis does.
        Dic();
        // keys[0] is read without a length check. Tem() with no arguments throws
        // IndexOutOfRangeException, and a null first argument throws NullReferenceException on
        // ToString.
        StringBuilder _key = new StringBuilder(keys[0].ToString());
        // A single argument is used as the whole key, so Tem("P001:water") and Tem("P001",
        // "water") both build "P001:water".
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                // Segments are joined with ':' and, unlike Lis, no trailing ':' is added.
                // Tem("P009", "baby_hulululu_1") builds "P009:baby_hulululu_1" and finds that row.
                _key.Append(":" + keys[i].ToString());
            }
        }
        SoundTemplate re = null;
        // TryGetValue does one exact, case-sensitive lookup, so "P016:spring" misses the row
        // stored as "P016:Spring".
        if (msData.TryGetValue(_key.ToString(), out re))
        {
            return re;
        }
        // A miss returns null instead of throwing, so callers must check the result before using
        // it.
        return null;
    }
#endregion
    /// <summary>
    /// The one table shared by all callers and filled once by Dic. Because the field is protected,
    /// a subclass can read it before Dic has run and find it empty.
    /// </summary>
    protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
    /// <summary>
    /// Stays false until the first Dic call, which sets it before adding any row.
    /// </summary>
    protected static bool msIsInit = false;
}
