/// <summary>
/// Fifteen ad scene codes held as the strings "1" to "15". The fields are static but not readonly,
/// so any code can reassign them. With no access modifier, the class is internal to its assembly.
/// </summary>
class ad_position_type{
    public static string rit_scene_describe_1= "1";
    public static string rit_scene_describe_2 = "2";
    public static string rit_scene_describe_3 = "3";
    public static string rit_scene_describe_4 = "4";
    public static string rit_scene_describe_5 = "5";
    public static string rit_scene_describe_6 = "6";
    public static string rit_scene_describe_7 = "7";
    public static string rit_scene_describe_8 = "8";
    public static string rit_scene_describe_9 = "9";
    public static string rit_scene_describe_10 = "10";
    public static string rit_scene_describe_11 = "11";
    public static string rit_scene_describe_12 = "12";
    public static string rit_scene_describe_13 = "13";
    public static string rit_scene_describe_14 = "14";
    public static string rit_scene_describe_15 = "15";
}
