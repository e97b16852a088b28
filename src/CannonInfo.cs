/*
 * Holds the stat texts, colors and names shown for every tier and branch of the four cannon kinds,
 * and fills an info panel from them. Each row starts with nine fixed entries. initialize calls
 * addInfo once, which builds each cannon kind on a temporary object, runs its initializeData and
 * appends two values from each upgrade row; it then registers all 24 rows under short keys. getArr
 * runs this setup on first use, while getCannonInfo and writeCannonInfo read the rows as they are
 * and rely on initialize having run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CannonInfo {

    /// <summary>
    /// Rating colors run from green (color1) through yellow and orange to red (color5); the rows
    /// use them to tint each stat.
    /// </summary>
    static private Color color1 = new Color(66f/255f, 153f/255f, 0f);
    static private Color color2 = new Color(1f, 1f, 66f/255f);
    static private Color color3 = new Color(1f, 153f/255f, 0f);
    static private Color color4 = new Color(1f, 66f/255f, 0f);
    static private Color color5 = new Color(1f, 0f, 0f);

    /// <summary>
    /// Row layout: 0 is the color of the first stat, 1 the speed text, 2 its color, 3 the color of
    /// the third stat, 4 the range text, 5 its color, 6 the display name, 7 a short tag (empty at
    /// tiers 1 and 2) and 8 a description. addInfo later appends entries 9 and 10.
    /// </summary>
    private static ArrayList machineGun1 = new ArrayList() { color1, "Fast", color5, color5, "Long", color5, "Machine Gun \"Wasp\"", string.Empty, "Large-caliber Machine Gun " };
    private static ArrayList machineGun2 = new ArrayList() { color1, "Fast", color5, color5, "Long", color5, "Machine Gun \"Wasp 2\"", string.Empty, "Large-caliber Machine Gun with improved characteristics" };
    private static ArrayList machineGun3_1 = new ArrayList() { color1, "Fast", color5, color5, "Long", color5, "Machine Gun \"Locust\"", "High Firing speed", "Double-barreled Machine Gun" };
    private static ArrayList machineGun4_1 = new ArrayList() { color2, "Fast", color5, color5, "Long", color5, "Machine Gun \"Desert Locust\"", "Max Firing speed", "Double-barreled Machine Gun with improved system recoil" };
    private static ArrayList machineGun3_2 = new ArrayList() { color2, "Fast", color5, color5, "Long", color5, "Machine Gun \"Hornet\"", "High damage & fire-setting", "Heavy Machine Gun with incendiary bullets" };
    private static ArrayList machineGun4_2 = new ArrayList() { color2, "Fast", color5, color5, "Long", color5, "Machine Gun \"Red Hornet\"", "High damage & fire-setting", "Heavy Machine Gun with explosive bullets" };

    private static ArrayList heavyGun1 = new ArrayList() { color2, "Slow", color3, color1, "Short", color3, "Heavy Cannon \"Axe\"", string.Empty, "75mm. Smoothbore cannon" };
    private static ArrayList heavyGun2 = new ArrayList() { color3, "Slow", color3, color2, "Short", color3, "Heavy Cannon \"War Axe\"", string.Empty, "114mm. Heavy Smoothbore cannon" };
    private static ArrayList heavyGun3_1 = new ArrayList() { color4, "Slow", color3, color3, "Average", color4, "Heavy Cannon \"Arrow\"", "High damage", "Long-barreled artillery cannon" };
    private static ArrayList heavyGun4_1 = new ArrayList() { color5, "Average", color4, color4, "Long", color5, "Heavy Cannon \"Lance\"", "High damage at Long range", "Heavy long-barreled artillery cannon" };
    private static ArrayList heavyGun3_2 = new ArrayList() { color4, "Slow", color3, color3, "Average", color4, "Heavy Cannon \"Mace\"", "Blast wave", "Heavy automatic mortar with incendiary shells" };
    private static ArrayList heavyGun4_2 = new ArrayList() { color4, "Average", color4, color4, "Long", color5, "Heavy Cannon \"Hammer\"", "Deadly blast wave", "Ultraheavy automatic mortar with incendiary shells" };

    private static ArrayList sawGun1 = new ArrayList() { color2, "Slow", color3, color1, "Average", color4, "Saw Launcher \"Claw\"", string.Empty, "Special shells (Circular saws) Launcher" };
    private static ArrayList sawGun2 = new ArrayList() { color3, "Slow", color3, color1, "Long", color5, "Saw Launcher \"Fang\"", string.Empty, "Circular saws launcher with new acceleration mechanism" };
    private static ArrayList sawGun3_1 = new ArrayList() { color4, "Slow", color3, color3, "Long", color5, "Saw Launcher \"Leopard\"", "High firing speed", "Circular saws launcher with improved system recoil" };
    private static ArrayList sawGun4_1 = new ArrayList() { color5, "Average", color4, color3, "Long", color5, "Saw Launcher \"Guepard\"", "Very high firing speed", "Maximum fast circular saws launcher" };
    private static ArrayList sawGun3_2 = new ArrayList() { color5, "Slow", color3, color3, "Long", color5, "Saw Launcher \"Tiger\"", "High damage", "Special very sharp shells launcher" };
    private static ArrayList sawGun4_2 = new ArrayList() { color5, "Slow", color3, color3, "Long", color5, "Saw Launcher \"Lion\"", "Max Damage", "Special shells launcher with additional magnetic acceleration" };

    private static ArrayList electroGun1 = new ArrayList() { color1, "Average", color4, color1, "Short", color3, "Lightning Coil \"Thunder\"", string.Empty, "Nicola Tesla turret prototype" };
    private static ArrayList electroGun2 = new ArrayList() { color2, "Average", color4, color2, "Short", color3, "Lightning Coil \"Thunderstorm\"", string.Empty, "Improved Tesla turret prototype" };
    private static ArrayList electroGun3_1 = new ArrayList() { color3, "Average", color4, color3, "Short", color3, "Lightning Coil \"Hurricane\"", "More Chains", "Chain lightning generator" };
    private static ArrayList electroGun4_1 = new ArrayList() { color4, "Average", color4, color4, "Short", color3, "Lightning Coil \"Tornado\"", "More Chains", "Modification of Chain lightning generator" };
    private static ArrayList electroGun3_2 = new ArrayList() { color3, "Average", color4, color3, "Short", color3, "Lightning Coil \"Tempest\"", "Chance of shock", "Ball lightning generator" };
    private static ArrayList electroGun4_2 = new ArrayList() { color4, "Average", color4, color3, "Short", color3, "Lightning Coil \"Blizzard\"", "High chance of shock", "Modification of Ball lightning generator" };

    /// <summary>
    /// The keys combine a kind letter, a tier and a branch, such as "h3-2". The dictionary is empty
    /// until initialize runs.
    /// </summary>
    private static Dictionary<string, ArrayList> allArrs = new Dictionary<string, ArrayList>();

    private static bool initialized = false;
    /// <summary>
    /// Runs initialize lazily, then returns the shared row itself, so any change to the returned
    /// list is seen by every later reader. An unknown key throws KeyNotFoundException.
    /// </summary>
    public static ArrayList getArr(string n) {
        if (!initialized) {
            initialize();
        }
        return allArrs[n];
    }

    /// <summary>
    /// Runs only once. After the flag is set, a repeat call returns before addInfo can append to
    /// the rows again and before Dictionary.Add can throw on keys that are already present.
    /// </summary>
    public static void initialize() {
        if (initialized)
            return;
        initialized = true;

        addInfo();
        // The number in each key is the tier; "-1" and "-2" name the two branches of tiers 3 and
        // 4.
        allArrs.Add("m1", machineGun1);
        allArrs.Add("m2", machineGun2);
        allArrs.Add("m3-1", machineGun3_1);
        allArrs.Add("m3-2", machineGun3_2);
        allArrs.Add("m4-1", machineGun4_1);
        allArrs.Add("m4-2", machineGun4_2);

        allArrs.Add("h1", heavyGun1);
        allArrs.Add("h2", heavyGun2);
        allArrs.Add("h3-1", heavyGun3_1);
        allArrs.Add("h3-2", heavyGun3_2);
        allArrs.Add("h4-1", heavyGun4_1);
        allArrs.Add("h4-2", heavyGun4_2);

        allArrs.Add("s1", sawGun1);
        allArrs.Add("s2", sawGun2);
        allArrs.Add("s3-1", sawGun3_1);
        allArrs.Add("s3-2", sawGun3_2);
        allArrs.Add("s4-1", sawGun4_1);
        allArrs.Add("s4-2", sawGun4_2);

        allArrs.Add("l1", electroGun1);
        allArrs.Add("l2", electroGun2);
        allArrs.Add("l3-1", electroGun3_1);
        allArrs.Add("l3-2", electroGun3_2);
        allArrs.Add("l4-1", electroGun4_1);
        allArrs.Add("l4-2", electroGun4_2);
    }

    public static ArrayList getCannonInfo(string cannonStr) {
        // Unlike getArr, this does not initialize. Before initialize has run the dictionary is
        // empty, and any key throws KeyNotFoundException.
        return allArrs[cannonStr];
    }

    /// <summary>
    /// Picks the row for cannonType 1 to 4 (machine gun, heavy, saw, electro) and upgradeInd 0 to
    /// 5, then sets the panel's four icons, stat colors, stat texts and name from it. Index 2 maps
    /// to the 3-1 row, 3 to 3-2, 4 to 4-1 and 5 to 4-2, the same order addInfo uses.
    /// </summary>
    static public void writeCannonInfo(int cannonType, int upgradeInd, UnitInfoPanel unitInfoPanel, bool isEnc) {
        unitInfoPanel.sp1.SetSprite(unitInfoPanel.sp1.atlas, unitInfoPanel.sp1.atlas.GetIndexByName("atk"), false);
        unitInfoPanel.sp2.SetSprite(unitInfoPanel.sp2.atlas, unitInfoPanel.sp2.atlas.GetIndexByName("rate_of_fire"), false);
        unitInfoPanel.sp3.SetSprite(unitInfoPanel.sp3.atlas, unitInfoPanel.sp3.atlas.GetIndexByName("ammo"), false);
        unitInfoPanel.sp4.SetSprite(unitInfoPanel.sp4.atlas, unitInfoPanel.sp4.atlas.GetIndexByName("fire_range"), false);

        // Any other type or index leaves arr null, and the first indexing below then throws a
        // NullReferenceException.
        ArrayList arr = null;
        if (cannonType == 1) {
            if (upgradeInd == 0) {
                arr = machineGun1;
            } else if (upgradeInd == 1) {
                arr = machineGun2;
            } else if (upgradeInd == 2) {
                arr = machineGun3_1;
            }  else if (upgradeInd == 3) {
                arr = machineGun3_2;
            }   else if (upgradeInd == 4) {
                arr = machineGun4_1;
            }   else if (upgradeInd == 5) {
                arr = machineGun4_2;
            }
        } else if (cannonType == 2) {
            if (upgradeInd == 0) {
                arr = heavyGun1;
            } else if (upgradeInd == 1) {
                arr = heavyGun2;
            } else if (upgradeInd == 2) {
                arr = heavyGun3_1;
            }  else if (upgradeInd == 3) {
                arr = heavyGun3_2;
            }   else if (upgradeInd == 4) {
                arr = heavyGun4_1;
            }   else if (upgradeInd == 5) {
                arr = heavyGun4_2;
            }
        } else if (cannonType == 3) {
            if (upgradeInd == 0) {
                arr = sawGun1;
            } else if (upgradeInd == 1) {
                arr = sawGun2;
            } else if (upgradeInd == 2) {
                arr = sawGun3_1;
            }  else if (upgradeInd == 3) {
                arr = sawGun3_2;
            }   else if (upgradeInd == 4) {
                arr = sawGun4_1;
            }   else if (upgradeInd == 5) {
                arr = sawGun4_2;
            }
        } else if (cannonType == 4) {
            if (upgradeInd == 0) {
                arr = electroGun1;
            } else if (upgradeInd == 1) {
                arr = electroGun2;
            } else if (upgradeInd == 2) {
                arr = electroGun3_1;
            }  else if (upgradeInd == 3) {
                arr = electroGun3_2;
            }   else if (upgradeInd == 4) {
                arr = electroGun4_1;
            }   else if (upgradeInd == 5) {
                arr = electroGun4_2;
            }
        }

        // The colors come from entries 0, 2, 3 and 5, which sit beside the texts they tint.
        Utilites.setColor(unitInfoPanel.txt1, (Color)arr[0]);
        Utilites.setColor(unitInfoPanel.txt2, (Color)arr[2]);
        Utilites.setColor(unitInfoPanel.txt3, (Color)arr[3]);
        Utilites.setColor(unitInfoPanel.txt4, (Color)arr[5]);

        // Entries 9 and 10 exist only after addInfo has run; on a fresh nine-entry row these reads
        // throw ArgumentOutOfRangeException. If the electro gun's getUpgradeParams(0) returns its
        // upgr1 list, txt1 shows "7-12" and txt3 shows 30.
        unitInfoPanel.txt1.text = arr[9].ToString();
        unitInfoPanel.txt2.text = arr[1].ToString();
        unitInfoPanel.txt3.text = arr[10].ToString();
        unitInfoPanel.txt4.text = arr[4].ToString();
        unitInfoPanel.txtName.text = arr[6].ToString();
    }

    /// <summary>
    /// Fills entries 9 and 10 of every row from the cannons' own upgrade data. For each kind it
    /// adds the component to a temporary GameObject and calls only initializeData, so no Level is
    /// needed. Then, for upgrade indexes 0 to 5, it appends element 2 and element 4 of
    /// getUpgradeParams. Each call appends again, so a second call would push the values to entries
    /// 11 and 12; the flag in initialize stops that for calls made through it.
    /// </summary>
    public static void addInfo() {
        // All four cannon components go on this one object; each is read right after its own
        // initializeData call.
        GameObject gm = new GameObject("test");
        Cannon c;
        ArrayList ar;

        // c is typed as Cannon, but initializeData runs the override of the subclass just added,
        // so each kind's own tables are read.
        c = gm.AddComponent<CannonMachineGun>();
        c.initializeData();
        ar = c.getUpgradeParams(0);
        machineGun1.Add(ar[2]);
        machineGun1.Add(ar[4]);
        ar = c.getUpgradeParams(1);
        machineGun2.Add(ar[2]);
        machineGun2.Add(ar[4]);
        ar = c.getUpgradeParams(2);
        machineGun3_1.Add(ar[2]);
        machineGun3_1.Add(ar[4]);
        ar = c.getUpgradeParams(3);
        machineGun3_2.Add(ar[2]);
        machineGun3_2.Add(ar[4]);
        ar = c.getUpgradeParams(4);
        machineGun4_1.Add(ar[2]);
        machineGun4_1.Add(ar[4]);
        ar = c.getUpgradeParams(5);
        machineGun4_2.Add(ar[2]);
        machineGun4_2.Add(ar[4]);

        // The heavy gun rows get elements 2 and 4 of the heavy gun's own upgrade params, indexes 0
        // to 5 in the same order.
        c = gm.AddComponent<CannonHeavyGun>();
        c.initializeData();
        ar = c.getUpgradeParams(0);
        heavyGun1.Add(ar[2]);
        heavyGun1.Add(ar[4]);
        ar = c.getUpgradeParams(1);
        heavyGun2.Add(ar[2]);
        heavyGun2.Add(ar[4]);
        ar = c.getUpgradeParams(2);
        heavyGun3_1.Add(ar[2]);
        heavyGun3_1.Add(ar[4]);
        ar = c.getUpgradeParams(3);
        heavyGun3_2.Add(ar[2]);
        heavyGun3_2.Add(ar[4]);
        ar = c.getUpgradeParams(4);
        heavyGun4_1.Add(ar[2]);
        heavyGun4_1.Add(ar[4]);
        ar = c.getUpgradeParams(5);
        heavyGun4_2.Add(ar[2]);
        heavyGun4_2.Add(ar[4]);

        c = gm.AddComponent<CannonSawGun>();
        c.initializeData();
        ar = c.getUpgradeParams(0);
        sawGun1.Add(ar[2]);
        sawGun1.Add(ar[4]);
        ar = c.getUpgradeParams(1);
        sawGun2.Add(ar[2]);
        sawGun2.Add(ar[4]);
        ar = c.getUpgradeParams(2);
        sawGun3_1.Add(ar[2]);
        sawGun3_1.Add(ar[4]);
        ar = c.getUpgradeParams(3);
        sawGun3_2.Add(ar[2]);
        sawGun3_2.Add(ar[4]);
        ar = c.getUpgradeParams(4);
        sawGun4_1.Add(ar[2]);
        sawGun4_1.Add(ar[4]);
        ar = c.getUpgradeParams(5);
        sawGun4_2.Add(ar[2]);
        sawGun4_2.Add(ar[4]);

        // The electro rows are filled in the same way, from the tables that
        // CannonElectroGun.initializeData builds.
        c = gm.AddComponent<CannonElectroGun>();
        c.initializeData();
        ar = c.getUpgradeParams(0);
        electroGun1.Add(ar[2]);
        electroGun1.Add(ar[4]);
        ar = c.getUpgradeParams(1);
        electroGun2.Add(ar[2]);
        electroGun2.Add(ar[4]);
        ar = c.getUpgradeParams(2);
        electroGun3_1.Add(ar[2]);
        electroGun3_1.Add(ar[4]);
        ar = c.getUpgradeParams(3);
        electroGun3_2.Add(ar[2]);
        electroGun3_2.Add(ar[4]);
        ar = c.getUpgradeParams(4);
        electroGun4_1.Add(ar[2]);
        electroGun4_1.Add(ar[4]);
        ar = c.getUpgradeParams(5);
        electroGun4_2.Add(ar[2]);
        electroGun4_2.Add(ar[4]);

        // The helper object is destroyed, so it does not stay in the scene.
        Object.Destroy(gm);
    }
}
