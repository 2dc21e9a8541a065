/*
 * Defines a code-type enum and static ConfigInfo settings that read and write GlobalStatic
 * directly, so both always hold the same value. It also hands plate-data loading and automatic
 * plate creation to PlateSetDataService.
 */
using TSP;
using PELSATOWeighWaveZCWY;

namespace GlobalParams
{
    /// <summary>
    /// None is 0, so a CodeType field that is never assigned reads as None.
    /// </summary>
    public enum CodeType
    {
        /// <summary>
        /// 没有
        /// </summary>
        None = 0,
        /// <summary>
        /// 付费码
        /// </summary>
        PayCode = 1,
        /// <summary>
        /// 返厂码
        /// </summary>
        RetrunCode = 2,
    }

    public partial class ConfigInfo
    {
        #region   系统参数
        /// <summary>
        /// There is no backing field here; every get and set goes straight to GlobalStatic.
        /// </summary>
        public static bool KeyBoardDebug { get => GlobalStatic.KeyBoardDebug; set => GlobalStatic.KeyBoardDebug = value; }

        public static string ShiftTemplate { get => GlobalStatic.ShiftTemplate; set => GlobalStatic.ShiftTemplate = value; }
        public static bool IsPayEnable { get => GlobalStatic.IsPayEnable; set => GlobalStatic.IsPayEnable = value; }
        /// <summary>
        /// 初始化缓存 
        /// </summary>
        public static void InitCache() => PlateSetDataService.LoadPlateData();

        /// <summary>
        /// Returns nothing, so callers see only what the service changes.
        /// </summary>
        public static void AutoId() => PlateSetDataService.CreateAutoBlockPlate(); 
        #endregion
    } 
}
