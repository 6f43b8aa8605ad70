/// <summary>
/// Gives twelve placement locations fixed IDs 1 to 12, each written out, with no member at 0.
/// </summary>
public static class ObjectPlaceID
{
    /// <summary>
    /// 配置場所ID
    /// </summary>
    public enum OBJECT_PLACE_ID
    {
        eOBJECT_WATER_FOREST_01               = 1,   //!< 水惑星_森
        eOBJECT_ICE_SEA_01                    = 2,   //!< 氷惑星_海
        eOBJECT_FIRE_MOUNTAIN_01              = 3,   //!< 炎惑星_火山
        eOBJECT_IRON_SHIP_01                  = 4,   //!< 鉄惑星_船底
        eOBJECT_FOREST_01                     = 5,   //!< 森惑星_森
        eOBJECT_SAND_01                       = 6,   //!< 砂惑星_砂漠
        eOBJECT_ROCK_01                       = 7,   //!< 岩惑星_岩山
        /// <summary>
        /// Values 8 to 12 carry shop labels, while 1 to 7 carry planet-area labels; nothing but the
        /// numbers separates the two sets.
        /// </summary>
        eOBJECT_AQUA_01                       = 8,   //!< アクアショップ
        eOBJECT_DESERT_01                     = 9,   //!< デザートショップ
        eOBJECT_STONE_01                      = 10,  //!< ストーンショップ
        eOBJECT_GREEN_01                      = 11,  //!< グリーンショップ
        eOBJECT_SNOW_01                       = 12,  //!< スノーショップ
    }
}
