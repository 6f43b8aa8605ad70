/*
 * Data rows for the sushi stall's weapon, parts, color and life tables. Each class ending in Mst
 * pairs a name and version with the list of rows for one table. Weapon and parts rows build
 * resource paths by adding their model or texture names to a fixed folder, and weapon rows roll a
 * randomized attack value from a per-level list.
 */
using System;
using System.Collections.Generic;

public class SushiStallWeaponDataMst {
    public string name;
    public string version;
    public List<SushiStallWeaponData> data;
}

public class SushiStallWeaponData
{
    public const string FILEPATH = "SushiStall/Weapon/";
    public int ID;
    public int SID;
    public int Typ;
    public float AtkR;
    public float HitR;
    public List<int> Atk;
    public float Rng;
    public float Spd;
    public float Dly;
    public int CCnt;
    public float ExRng;
    public int Att;
    public string Mdl;
    public string BMdl;
    public float Rot;
    public float CDly;
    public string Name;
    public List<int> Price;
    public float KB;

    public string GetModelPath() {
        return FILEPATH + Mdl;
    }

    public string GetBulletModelPath() {
        return FILEPATH + BMdl;
    }

    /// <summary>
    /// Scales the level's base attack by a random factor between 1 - AtkR and 1, then truncates.
    /// With Atk[nLevel] at 100 and AtkR at 0.2, the result falls between 80 and 100. nLevel indexes
    /// Atk directly, so it must be below Atk.Count.
    /// </summary>
    public int GetCalcAttack( int nLevel ) {
        return (int)( Atk[ nLevel ] * UnityEngine.Random.Range( ( 1.0f - AtkR ), 1.0f ) );
    }

    public static string GetNoWeaponDataPath() {
        return "SushiStall/Weapon/gim_heiki_non";
    }
}

public class SushiStallDataMst {
    public string name;
    public string version;
    public List<SushiStallData> data;
}

public class SushiStallData {
    public const string FILEPATH = "SushiStall/Parts/";
    public const string TEXPATH = "SushiStall/Parts/Textures/";
    public int ID;
    public string Mdl;
    public string CMdl;
    public string Name;
    public int Price;
    public List<string> Tex;
    public List<float> Hue;
    public List<float> Stt;
    public List<float> Lns;

    public string GetModelPath() {
        return FILEPATH + Mdl;
    }
    public string GetFlyModelPath() {
        return FILEPATH + CMdl;
    }

    /// <summary>
    /// nId picks the same entry from the parallel Tex, Hue, Stt and Lns lists. All four lists must
    /// hold an entry for every color index in use.
    /// </summary>
    public string GetColorTex(int nId) {
        return TEXPATH + Tex[ nId ];
    }
    public float GetColorHue( int nId ) {
        return Hue[ nId ];
    }
    public float GetColorSaturation( int nId ) {
        return Stt[ nId ];
    }
    public float GetColorLightness( int nId ) {
        return Lns[ nId ];
    }
}

public class SushiStallColorDataMst {
    public string name;
    public string version;
    public List<SushiStallColorData> data;
}

public class SushiStallColorData {
    public string Name;
    public int Price;
}

public class SushiStallLifeDataMst {
    public string name;
    public string version;
    public List<SushiStallLifeData> data;
}
public class SushiStallLifeData {
    public int Life;
    public int Price;
}
