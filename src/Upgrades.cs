/*
 * Stores five static upgrade tables (tower, machine gun, heavy gun, saws and lightning), each
 * keyed by a dash-separated index, and answers queries against them. initialize fills the tables
 * once. getUpgrByPref hands out a whole table by a one-letter code, and getUpgrade hands out a
 * single entry. getUpgr sums one modifier over the upgrades whose keys appear in the current
 * save's index lists. The tables are shared by every caller, so until initialize has run getUpgr
 * returns 0, getUpgrByPref returns an empty table and getUpgrade throws.
 */
using System.Collections;
using System.Collections.Generic;

public class Upgrades
{
    /// <summary>
    /// Keys form a tree. A bare tier such as "3-1" has no modifier table, and its options such as
    /// "3-1-1" each carry one. Tower keys are flat, and every tower entry carries a table. The
    /// field is readonly, but the dictionary itself stays mutable, and initialize relies on that to
    /// fill it after construction.
    /// </summary>
    private static readonly Dictionary<string, Upgrade> upgrTower     = new Dictionary<string, Upgrade>();
    private static readonly Dictionary<string, Upgrade> upgrMachineGun = new Dictionary<string, Upgrade>();
    private static readonly Dictionary<string, Upgrade> upgrHeavyGun = new Dictionary<string, Upgrade>();
    private static readonly Dictionary<string, Upgrade> upgrSaws       = new Dictionary<string, Upgrade>();
    private static readonly Dictionary<string, Upgrade> upgrLightning  = new Dictionary<string, Upgrade>();

    /// <summary>
    /// Guard flag for initialize. It is public, so code outside the class can check whether the
    /// tables have been filled.
    /// </summary>
    public static bool initialized = false;

    /// <summary>
    /// Maps a one-letter code to its table: "m", "h", "s" and "l" pick machine gun, heavy gun, saws
    /// and lightning. Any other string, including null, falls through to the tower table, because
    /// == on strings just compares unequal with null. The live dictionary is returned, so a caller
    /// that changes it also changes what getUpgr and getUpgrade see.
    /// </summary>
    public static Dictionary <string, Upgrade> getUpgrByPref (string pref) {
        if (pref == "m") {
            return upgrMachineGun;

        } else if (pref == "h") {
            return upgrHeavyGun;

        } else if (pref == "s") {
            return upgrSaws;

        } else if (pref == "l") {
            return upgrLightning;

        } else {
            return upgrTower;
        }
    }

    /// <summary>
    /// Sums one modifier over the bought upgrades of one weapon branch or of the tower. upgrName is
    /// either "TOWER" or a two-letter type, one separator character and a key prefix, as in "MG
    /// 3-2". Example: with machine gun "3-2-2" and "4-2-2" bought, getUpgr("MG 4-2", "reload")
    /// scans "4-2", "4-2-1", "4-2-2" and "4-2-3". It counts only "4-2-2" and returns 3. When
    /// nothing matches the result is 0.
    /// </summary>
    public static float getUpgr(string upgrName, string modiferName) {
        // On challenge levels, upgrades are ignored. This early return gives 0 for every name and
        // modifier before any save data is read.
        if (Level.isChallenge) {
            return 0;
        }

        // The defaults point at the tower table and the tower save list, so "TOWER" and any
        // unrecognised two-letter type both read tower data. Saves.curSaves is dereferenced here,
        // so it must already be loaded for any call outside a challenge level.
        Dictionary <string, Upgrade> dict_upgr = upgrTower;
        List <string> list_upgr                = Saves.curSaves.upgrTowerIndex;

        // Stays empty for "TOWER", which bypasses the prefix filter below.
        string upgrName_fixed = string.Empty;
        if (upgrName != "TOWER") {
            // Any name other than "TOWER" must be at least three characters long, or Substring
            // throws ArgumentOutOfRangeException. The character at position 2 is skipped, so "SG
            // 4-2" yields type "SG" and prefix "4-2".
            string upgrType = upgrName.Substring(0, 2);
            upgrName_fixed  = upgrName.Substring(3);
            // The two-letter types map to the tables as "MG" machine gun, "HG" heavy gun, "SG"
            // saws and "EG" lightning. Each is paired with its matching index list in the save.
            // These codes differ from the one-letter codes that getUpgrByPref and getUpgrade take.
            if (upgrType == "MG") {
                dict_upgr = upgrMachineGun;
                list_upgr = Saves.curSaves.upgrMachineGunIndex;
            } else if (upgrType == "HG") {
                dict_upgr = upgrHeavyGun;
                list_upgr = Saves.curSaves.upgrHeavyGunIndex;
            } else if (upgrType == "SG") {
                dict_upgr = upgrSaws;
                list_upgr = Saves.curSaves.upgrSawsIndex;
            } else if (upgrType == "EG") {
                dict_upgr = upgrLightning;
                list_upgr = Saves.curSaves.upgrLightningIndex;
            }
        }

        // The bought upgrades that carry the same modifier add up. For example, with saw "4-2-1"
        // and "4-2-2" both bought, "critical" for "SG 4-2" comes out as 0.15.
        float result = 0f;
        // The loop runs over the table rather than over the save list. So each upgrade counts at
        // most once even if its key appears in the list twice, and saved keys that have no table
        // entry are simply never visited.
        foreach (var par in dict_upgr) {
            // IndexOf(...) == 0 is a starts-with test on the raw key with no dash boundary. "MG 3"
            // matches "3-1", "3-2" and all their options, while "MG 4-1" matches "4-1" through
            // "4-1-3" but not "4-2". Only keys found in the chosen save list then pass the
            // following test.
            if (upgrName == "TOWER" || par.Key.IndexOf(upgrName_fixed) == 0)
                if (list_upgr.IndexOf(par.Key) > -1 || (Level.isChallenge && upgrName != "TOWER")) {
                    // Tier nodes such as "4-2" have a null table and are skipped here. So are
                    // upgrades whose table lacks the requested modifier name; the name must match
                    // exactly.
                    if (par.Value.modifer != null && par.Value.modifer.ContainsKey(modiferName)) {
                        // The stored value is a boxed float, and unboxing needs the exact type, so
                        // a table value written as an int or a double would throw
                        // InvalidCastException here. Amounts add with their stored sign: two
                        // bought "speed" options at -0.2 each give -0.4.
                        result += (float)par.Value.modifer[modiferName];
                    }
                }
        }

        // The raw sum is returned without clamping or scaling. Callers apply it however their own
        // stat needs.
        return result;
    }

    /// <summary>
    /// Returns one entry by one-letter table code and key. For example, getUpgrade("s", "4-2-3")
    /// gives the saw upgrade whose table holds "damage" 0.2.
    /// </summary>
    public static Upgrade getUpgrade(string uType, string uIndex) {
        Dictionary<string, Upgrade> up;

        // Here "b" selects the tower table. Unlike getUpgrByPref, an unknown code falls through to
        // lightning rather than tower.
        if (uType == "b") {
            up = upgrTower;

        } else if (uType == "m") {
            up = upgrMachineGun;

        } else if ( uType == "h") {
            up = upgrHeavyGun;

        } else if ( uType == "s") {
            up = upgrSaws;

        } else {
            up = upgrLightning;
        }

        // The Dictionary indexer throws KeyNotFoundException for a key the table lacks, and before
        // initialize has run that includes every key.
        return up[uIndex];
    }

    // Набор улучшений
    public static void initialize () {
        // Fills all five tables once; later calls return at once. The flag is set before the first
        // Add. Each Add throws ArgumentException on a duplicate key, so keys must stay unique
        // within a table.
        if (initialized) {
            return;
        }
        initialized = true;

        // Each entry is built from a number, a Hashtable of modifier amounts or null, a string
        // code, a title, a description and an effect text. getUpgr reads only each entry's modifer
        // table, and the texts are not used in this class. Tower "speed" is stored as a positive
        // 0.2, while the weapon tables store "speed" as negative amounts. So "TOWER" and a weapon
        // branch return opposite signs for the same name.
        upgrTower.Add("1", new Upgrade(500, new Hashtable { { "speed", 0.2f  } }, "b3-2", "Reloading speed", "Support of new group of rebels, funding insurgency campaigns all over the world.", "20% less time reloading turrets"));
        upgrTower.Add("2", new Upgrade(800, new Hashtable { { "moneyStart", 1000f} }, "b1", "Economy", "Improvement of the tower’s steam engines.  Some money is saved due to less consumption of coal.", "+ $1000 at the beginning"));
        upgrTower.Add("3-1", new Upgrade(600, new Hashtable { { "reloadSuperWeapon", 0.3f} }, "b3-1", "The Eye", "Recruitment of new commanders and mercenaries for training private staff of the tower.", "30% less time reloading superweapons"));
        upgrTower.Add("3-2", new Upgrade(1500, new Hashtable { { "moneyWave", 0.3f } }, "b2", "Rebels funding", "Increase the ammunition’s feeding system, and the tower’s bands and conveyors by means of a new type of implementation.", "+30% more money from wave"));
        upgrTower.Add("4-1", new Upgrade(2000, new Hashtable { { "health", 0.2f } }, "b4-1", "Tower armor", "Support of new group of rebels, funding insurgency campaigns all over the world.", "+20% Tower health"));
        upgrTower.Add("4-2", new Upgrade(4000, new Hashtable { { "moneyEnemy", 0.2f } }, "b4-2", "Rebels funding 2", "Support of new group of rebels, funding insurgency campaigns all over the world.", "20% more money from enemies"));

        // Each machine gun tier opens with a bare key that has a null table, so getUpgr adds
        // nothing for it. "1" has 0 as its first argument, where later tiers carry values such as
        // 800 and 1500.
        upgrMachineGun.Add("1", new Upgrade(0, null, "m1", string.Empty, string.Empty, string.Empty));
        upgrMachineGun.Add("1-1", new Upgrade(200, new Hashtable { { "dist", 20f } }, "m1-1", "New bullets", string.Empty, "+20 Fire range"));
        upgrMachineGun.Add("1-2", new Upgrade(300, new Hashtable { { "damage", 0.1f } }, "m2-1", "New bullets", string.Empty, "+10% Damage"));
        upgrMachineGun.Add("2", new Upgrade(800, null, "m2", string.Empty, string.Empty, string.Empty));
        upgrMachineGun.Add("2-1", new Upgrade(200, new Hashtable { { "damage", 0.1f } }, "m2-1", "New bullets", string.Empty, "+10% Damage"));
        // String codes repeat across entries and tables, such as "auto_reload" and "m3-1-1". They
        // are not unique, so lookups must go by dictionary key.
        upgrMachineGun.Add("2-2", new Upgrade(250, new Hashtable { { "reload", 3f } }, "auto_reload", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber Machine Guns.", "Auto reload"));
        upgrMachineGun.Add("2-3", new Upgrade(300, new Hashtable { { "fireUp", 0.1f } }, "machinegun_3", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber Machine Guns.", "+10% Fire"));
        upgrMachineGun.Add("3-1", new Upgrade(1500, null, "m3-1", string.Empty, string.Empty, string.Empty));
        upgrMachineGun.Add("3-1-1", new Upgrade(250, new Hashtable { { "critical", 0.05f } }, "m3-1-1", "Steel heart", "Armor-piercing bullets with steel heat-treated core in lead shell.", "+5% Chance of Critical hit"));
        upgrMachineGun.Add("3-1-2", new Upgrade(300, new Hashtable { { "bullets", 20f } }, "m3-1-2", "name", "Armor-piercing bullets with steel heat-treated core in lead shell.", "+20 Shells"));
        upgrMachineGun.Add("3-1-3", new Upgrade(400, new Hashtable { { "speed", -0.2f } }, "m3-2-1", "name", "Armor-piercing bullets with steel heat-treated core in lead shell.", "+20% Firing speed"));
        upgrMachineGun.Add("3-2", new Upgrade(1800, null, "m3-2", string.Empty, string.Empty, string.Empty));
        upgrMachineGun.Add("3-2-1", new Upgrade(300, new Hashtable { { "critical", 0.05f } }, "m3-1-1", "Max. firing speed", "Improvement of breech mechanism and ammunition feeding system.", "+5% Chance of Critical hit"));
        upgrMachineGun.Add("3-2-2", new Upgrade(400, new Hashtable { { "reload", 3f } }, "auto_reload", "Max. firing speed", "Improvement of breech mechanism and ammunition feeding system.", "Auto reload"));
        upgrMachineGun.Add("3-2-3", new Upgrade(500, new Hashtable { { "fireUp", 0.1f } }, "machinegun_3", "Max. firing speed", "Improvement of breech mechanism and ammunition feeding system.", "+10% Fire"));
        upgrMachineGun.Add("4-1", new Upgrade(2200, null, "m4-1", string.Empty, string.Empty, string.Empty));
        upgrMachineGun.Add("4-1-1", new Upgrade(350, new Hashtable { { "damage", 0.2f } }, "m4-1-1", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber Machine Guns.", "+20% Damage"));
        upgrMachineGun.Add("4-1-2", new Upgrade(450, new Hashtable { { "dist", 20f } }, "m4-1-2", "Ballistics", "Change the bullet’s shape.  The new, more streamlined bullet hits at long distances without losing momentum.", "+20 Firing range"));
        upgrMachineGun.Add("4-1-3", new Upgrade(600, new Hashtable { { "bullets", 30f } }, "m3-1-2", "Ballistics", "Change the bullet’s shape.  The new, more streamlined bullet hits at long distances without losing momentum.", "+30 Shells"));
        upgrMachineGun.Add("4-2", new Upgrade(2500, null, "m4-2", string.Empty, string.Empty, string.Empty));
        upgrMachineGun.Add("4-2-1", new Upgrade(400, new Hashtable { { "speed", -0.2f } }, "m3-2-1", "Fire heart", "Armor-piercing incendiary bullets contain extra charge of phosphorus for ignition of light-armored targets.", "+20% Firing speed"));
        upgrMachineGun.Add("4-2-2", new Upgrade(500, new Hashtable { { "reload", 3f } }, "auto_reload", "Fire heart", "Armor-piercing incendiary bullets contain extra charge of phosphorus for ignition of light-armored targets.", "Auto reload"));
        upgrMachineGun.Add("4-2-3", new Upgrade(650, new Hashtable { { "fireUp", 0.2f } }, "machinegun_3", "Fire heart", "Armor-piercing incendiary bullets contain extra charge of phosphorus for ignition of light-armored targets.", "+20% Fire"));

        upgrHeavyGun.Add("1", new Upgrade(0, null, "h1", string.Empty, string.Empty, string.Empty));
        // Heavy gun and saw "price" amounts are negative and are summed as stored. With only "1-1"
        // bought, getUpgr("HG 1", "price") returns -1000.
        upgrHeavyGun.Add("1-1", new Upgrade(300, new Hashtable { { "price", -1000f } }, "canon_money65", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber machineguns.", "Price: -1000"));
        upgrHeavyGun.Add("1-2", new Upgrade(300, new Hashtable { { "speed", -0.1f } }, "h1-1", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber machineguns.", "+10% Firing speed"));
        upgrHeavyGun.Add("2", new Upgrade(1300, null, "h2", string.Empty, string.Empty, string.Empty));
        upgrHeavyGun.Add("2-1", new Upgrade(200, new Hashtable { { "bullets", 5f } }, "h2-1", "Capacity", "Increase of capacity for shells and improvement of ammunition feeding system.", "+5 Shells "));
        upgrHeavyGun.Add("2-2", new Upgrade(300, new Hashtable { { "dist", 20f } }, "h3-2-1", "Shrapnel", "Adding shrapnel to standard high-explosive incendiary shell.", "+20 Firing range"));
        upgrHeavyGun.Add("2-3", new Upgrade(400, new Hashtable { { "speed", -0.15f } }, "h1-1", "Shrapnel", "Adding shrapnel to standard high-explosive incendiary shell.", "+15% Firing speed"));
        upgrHeavyGun.Add("3-1", new Upgrade(2200, null, "h3-1", string.Empty, string.Empty, string.Empty));
        upgrHeavyGun.Add("3-1-1", new Upgrade(300, new Hashtable { { "fireUp", 0.1f } }, "h3-1-1", "Thermite", "Exchange the phosphoric composition of the thermite for a more powerful incendiary mixture with a burning temperature.", "+10% Chance of fire-setting"));
        // "armor" amounts are negative fractions here and in the saw table. With "3-1-2" and
        // "3-1-3" bought, getUpgr("HG 3-1", "armor") gives -0.3, because "3-1-3" carries "bullets"
        // instead.
        upgrHeavyGun.Add("3-1-2", new Upgrade(400, new Hashtable { { "armor", -0.3f } }, "ignore_armor", "Thermite", "Exchange the phosphoric composition of the thermite for a more powerful incendiary mixture with a burning temperature.", "Ignor 30% of armor"));
        upgrHeavyGun.Add("3-1-3", new Upgrade(500, new Hashtable { { "bullets", 10f } }, "h2-1", "Thermite", "Exchange the phosphoric composition of the thermite for a more powerful incendiary mixture with a burning temperature.", "+10 Shells"));
        upgrHeavyGun.Add("3-2", new Upgrade(2400, null, "h3-2", string.Empty, string.Empty, string.Empty));
        upgrHeavyGun.Add("3-2-1", new Upgrade(300, new Hashtable { { "price", -2000f } }, "canon_money65", "New shape", "Change the shell’s shape. The new, more streamlined shell hits at long distances without losing momentum.", "Price: -2000"));
        upgrHeavyGun.Add("3-2-2", new Upgrade(400, new Hashtable { { "dist", 20f } }, "h3-2-1", "New shape", "Change the shell’s shape. The new, more streamlined shell hits at long distances without losing momentum.", "+20 Firing range"));
        upgrHeavyGun.Add("3-2-3", new Upgrade(550, new Hashtable { { "splash", 0.2f } }, "h2-2", "New shape", "Change the shell’s shape. The new, more streamlined shell hits at long distances without losing momentum.", "+20% Splash damage"));
        upgrHeavyGun.Add("4-1", new Upgrade(2800, null, "h4-1", string.Empty, string.Empty, string.Empty));
        upgrHeavyGun.Add("4-1-1", new Upgrade(400, new Hashtable { { "speed", -0.15f } }, "h1-1", "Trotyl", "Increase of quantity of trotyl in blast charge.", "+15% Firing speed"));
        upgrHeavyGun.Add("4-1-2", new Upgrade(500, new Hashtable { { "armor", -0.5f } }, "ignore_armor", "Trotyl", "Increase of quantity of trotyl in blast charge.", "Ignor 50% of armor"));
        upgrHeavyGun.Add("4-1-3", new Upgrade(600, new Hashtable { { "damage", 0.2f } }, "h4-1-1", "Trotyl", "Increase of quantity of trotyl in blast charge.", "+20% Damage"));
        upgrHeavyGun.Add("4-2", new Upgrade(3200, null, "h4-2", string.Empty, string.Empty, string.Empty));
        upgrHeavyGun.Add("4-2-1", new Upgrade(400, new Hashtable { { "price", -3000f } }, "canon_money65", "Thermite", "Exchange the phosphoric composition of the thermite for a more powerful incendiary mixture with a burning temperature.", "Price: -3000"));
        upgrHeavyGun.Add("4-2-2", new Upgrade(500, new Hashtable { { "fireUp", 0.2f } }, "h4-2-1", "Shrapnel", "Adding shrapnel to standard high-explosive incendiary shell.", "+20% Chance of fire-setting"));
        upgrHeavyGun.Add("4-2-3", new Upgrade(650, new Hashtable { { "splash", 0.3f } }, "h4-2-2", "Shrapnel", "Adding shrapnel to standard high-explosive incendiary shell.", "+30% Splash damage"));        

        // The saw table follows the same tier-and-option layout, and a prefix can gather options
        // of different kinds. getUpgr("SG 2", "bullets") with "2-1" bought returns 10, since "1-2"
        // does not start with "2".
        upgrSaws.Add("1", new Upgrade(0, null, "s1", string.Empty, string.Empty, string.Empty));
        upgrSaws.Add("1-1", new Upgrade(300, new Hashtable { { "price", -1000f } }, "s1-1", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber machineguns.", "Price: -1000"));
        upgrSaws.Add("1-2", new Upgrade(300, new Hashtable { { "bullets", 10f } }, "s2-2", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber machineguns.", "+10 Shells "));
        upgrSaws.Add("2", new Upgrade(1800, null, "s2", string.Empty, string.Empty, string.Empty));
        upgrSaws.Add("2-1", new Upgrade(200, new Hashtable { { "bullets", 10f } }, "s2-2", "New saw", "Using new saw shape and new material – harder and heat-treated.", "+10 Shells "));
        upgrSaws.Add("2-2", new Upgrade(300, new Hashtable { { "speed", -0.2f } }, "s3-2-2", "More saws", "Improve the saw’s feeding mechanism by decreasing the saw’s thickness.", "+20% Firing speed"));
        upgrSaws.Add("2-3", new Upgrade(400, new Hashtable { { "critical", 0.05f } }, "m3-1-1", "More saws", "Improve the saw’s feeding mechanism by decreasing the saw’s thickness.", "+5% Chance of Critical hit"));
        upgrSaws.Add("3-1", new Upgrade(2500, null, "s3-1", string.Empty, string.Empty, string.Empty));
        upgrSaws.Add("3-1-1", new Upgrade(300, new Hashtable { { "dist", 15f } }, "s3-1-1", "Ballistics", "Change the bullet’s shape.  The new, more streamlined bullet hits at long distances without losing momentum.", "+15 Firing range"));
        upgrSaws.Add("3-1-2", new Upgrade(400, new Hashtable { { "splash", 0.2f } }, "s4-1-1", "Shrapnel", "Adding shrapnel to standard high-explosive incendiary shell.", "+20% Splash damage"));
        upgrSaws.Add("3-1-3", new Upgrade(500, new Hashtable { { "armor", -0.3f } }, "ignore_armor", "Shrapnel", "Adding shrapnel to standard high-explosive incendiary shell.", "Ignor 30% of armor"));
        upgrSaws.Add("3-2", new Upgrade(3000, null, "s3-2", string.Empty, string.Empty, string.Empty));
        upgrSaws.Add("3-2-1", new Upgrade(300, new Hashtable { { "bullets", 10f } }, "s3-2-1", "More saws", "Improve the saw’s feeding mechanism by decreasing the saw’s thickness.", "+10 Shells"));
        upgrSaws.Add("3-2-2", new Upgrade(450, new Hashtable { { "speed", -0.2f } }, "s3-2-2", "New mechanisms", "Improvement of system of steam feeding to starting mechanism and providing bigger critical mass of steam for saw launch.", "+20% Firing speed"));
        upgrSaws.Add("3-2-3", new Upgrade(550, new Hashtable { { "armor", -0.5f } }, "ignore_armor", "New mechanisms", "Improvement of system of steam feeding to starting mechanism and providing bigger critical mass of steam for saw launch.", "Ignore 50% of armor"));
        upgrSaws.Add("4-1", new Upgrade(3600, null, "s4-1", string.Empty, string.Empty, string.Empty));
        upgrSaws.Add("4-1-1", new Upgrade(400, new Hashtable { { "reload", 4f } }, "auto_reload", "New saw", "Using new saw shape and new material – harder and heat-treated.", "Auto reload"));
        upgrSaws.Add("4-1-2", new Upgrade(500, new Hashtable { { "splash", 0.2f } }, "s3-1-2", "New saw", "Using new saw shape and new material – harder and heat-treated.", "+20% Splash damage"));
        // "splashDamage" is a separate name from the "splash" used just above. ContainsKey matches
        // whole names, so a query for one never picks up the other.
        upgrSaws.Add("4-1-3", new Upgrade(700, new Hashtable { { "splashDamage", 0.2f } }, "s2-1", "New saw", "Using new saw shape and new material – harder and heat-treated.", "+20% Damage of wave"));
        upgrSaws.Add("4-2", new Upgrade(4000, null, "s4-2", string.Empty, string.Empty, string.Empty));
        upgrSaws.Add("4-2-1", new Upgrade(400, new Hashtable { { "critical", 0.05f } }, "m3-1-1", "New saw", "Using new saw shape and new material – harder and heat-treated.", "+5% Chance of Critical hit"));
        upgrSaws.Add("4-2-2", new Upgrade(500, new Hashtable { { "critical", 0.1f } }, "m3-1-1", "New saw", "Using new saw shape and new material – harder and heat-treated.", "+10% Chance of Critical hit"));
        upgrSaws.Add("4-2-3", new Upgrade(700, new Hashtable { { "damage", 0.2f } }, "s4-2-1", "New saw", "Using new saw shape and new material – harder and heat-treated.", "+20% Damage"));

        // Lightning adds "shock" and "chain". "chain" amounts are whole numbers stored as float,
        // so summing "EG 4-1" with all three options bought gives 1 + 2 = 3 for "chain".
        upgrLightning.Add("1", new Upgrade(0, null, "l1", string.Empty, string.Empty, string.Empty));
        upgrLightning.Add("1-1", new Upgrade(250, new Hashtable { { "damage", 0.1f } }, "l1-1", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber machineguns.", "+10% Damage"));
        upgrLightning.Add("1-2", new Upgrade(300, new Hashtable { { "speed", -0.1f } }, "l2-1", "New bullets", "Increase of caliber of bullets for all modifications of large-caliber machineguns.", "+10% Firing speed"));
        upgrLightning.Add("2", new Upgrade(1500, null, "l2", string.Empty, string.Empty, string.Empty));
        upgrLightning.Add("2-1", new Upgrade(250, new Hashtable { { "speed", -0.1f } }, "l2-1", "Calibration", "Improvement of cooling system of the gun and decrease of the time of generator reloading.", "+10% Firing speed"));
        upgrLightning.Add("2-2", new Upgrade(350, new Hashtable { { "shock", 0.1f } }, "l3-1-1", "More saws", "Improve the saw’s feeding mechanism by decreasing the saw’s thickness.", "+10% Shock"));
        upgrLightning.Add("2-3", new Upgrade(450, new Hashtable { { "chain", 1f } }, "l3-2-1", "More saws", "Improve the saw’s feeding mechanism by decreasing the saw’s thickness.", "+1 Chain"));
        upgrLightning.Add("3-1", new Upgrade(2600, null, "l3-1", string.Empty, string.Empty, string.Empty));
        upgrLightning.Add("3-1-1", new Upgrade(500, new Hashtable { { "chain", 1f } }, "l3-2-1", "Electric shock", "Increase of energy and current intensity of discharge of electric gun. ", "+1 Chain"));
        upgrLightning.Add("3-1-2", new Upgrade(500, new Hashtable { { "dist", 20f } }, "l3-2-2", "Electric shock", "Increase of energy and current intensity of discharge of electric gun. ", "+10 Firing range"));
        upgrLightning.Add("3-1-3", new Upgrade(500, new Hashtable { { "bullets", 10f } }, "l2-2", "Electric shock", "Increase of energy and current intensity of discharge of electric gun. ", "+10 Shells"));
        upgrLightning.Add("3-2", new Upgrade(3000, null, "l3-2", string.Empty, string.Empty, string.Empty));
        upgrLightning.Add("3-2-1", new Upgrade(400, new Hashtable { { "shock", 0.1f } }, "l3-1-1", "Death to many", "Strengthening of chain lightnings by creating new kinds of generators. ", "+10% Shock"));
        upgrLightning.Add("3-2-2", new Upgrade(500, new Hashtable { { "dist", 10f } }, "l3-2-2", "Ballistics", "Change the bullet’s shape.  The new, more streamlined bullet hits at long distances without losing momentum.", "+10 Firing range"));
        upgrLightning.Add("3-2-3", new Upgrade(600, new Hashtable { { "speed", -0.2f } }, "l4-2-1", "Ballistics", "Change the bullet’s shape.  The new, more streamlined bullet hits at long distances without losing momentum.", "+20% Firing speed"));
        upgrLightning.Add("4-1", new Upgrade(3500, null, "l4-1", string.Empty, string.Empty, string.Empty));
        upgrLightning.Add("4-1-1", new Upgrade(500, new Hashtable { { "chain", 1f } }, "l3-2-1", "Death to all", "Improvement of chain lightning generator by consumption of energy from the main generator of the tower.", "+1 Chain"));
        upgrLightning.Add("4-1-2", new Upgrade(600, new Hashtable { { "chain", 2f } }, "l4-1-1", "Current intensity", "Improvement of generator prototype for creating bigger current intensity.", "+1 Chain"));
        upgrLightning.Add("4-1-3", new Upgrade(700, new Hashtable { { "damage", 0.2f } }, "l4-1-2", "Current intensity", "Improvement of generator prototype for creating bigger current intensity.", "+20% Damage"));
        upgrLightning.Add("4-2", new Upgrade(3800, null, "l4-2", string.Empty, string.Empty, string.Empty));
        upgrLightning.Add("4-2-1", new Upgrade(500, new Hashtable { { "shock", 0.2f } }, "l3-1-1", "Calibration", "Improvement of cooling system of the gun and decrease of the time of generator reloading.", "+20% Shock"));
        upgrLightning.Add("4-2-2", new Upgrade(600, new Hashtable { { "chain", 1f } }, "l4-1-1", "Calibration", "Improvement of cooling system of the gun and decrease of the time of generator reloading.", "+1 Chain"));
        upgrLightning.Add("4-2-3", new Upgrade(700, new Hashtable { { "damage", 0.2f } }, "l4-1-2", "Calibration", "Improvement of cooling system of the gun and decrease of the time of generator reloading.", "+20% Damage"));
    }
}
