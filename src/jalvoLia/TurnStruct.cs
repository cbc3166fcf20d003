/*
 * Copies road settings into new LevelSettings objects through two overloads, one for the plain
 * road record and one for the loop variant, both reached through the singleton instance.
 */
namespace jalvoLia
{
	public class TurnStruct : Singleton<TurnStruct>
    {
		public LevelSettings RoadSettingsToStruct(RoadSettingStruct roadSettingStruct)
		{
			// Each call creates a new object, so results are never shared between callers; only
			// these seven fields are set.
			LevelSettings levelSettings = new LevelSettings();
			levelSettings.Length = roadSettingStruct.length;
			levelSettings.StartEmpty = roadSettingStruct.startEmpty;
			levelSettings.FillMain = roadSettingStruct.fillMain;
			levelSettings.SectorFill = roadSettingStruct.sectorFill;
			levelSettings.SectorLenMin = roadSettingStruct.sectorLenMin;
			levelSettings.SectorLenMax = roadSettingStruct.sectorLenMax;
			levelSettings.SectorLenRandom = roadSettingStruct.sectorLenRandom;
			return levelSettings;
		}

		public LevelSettings RoadSettingsToStruct(RoadSettingLoopStruct roadSettingStruct)
		{
			// The field-by-field copy matches the other overload exactly, so a field added to one
			// source type must be copied in both methods.
			LevelSettings levelSettings = new LevelSettings();
			levelSettings.Length = roadSettingStruct.length;
			levelSettings.StartEmpty = roadSettingStruct.startEmpty;
			levelSettings.FillMain = roadSettingStruct.fillMain;
			levelSettings.SectorFill = roadSettingStruct.sectorFill;
			levelSettings.SectorLenMin = roadSettingStruct.sectorLenMin;
			levelSettings.SectorLenMax = roadSettingStruct.sectorLenMax;
			levelSettings.SectorLenRandom = roadSettingStruct.sectorLenRandom;
			return levelSettings;
		}
    }
}
