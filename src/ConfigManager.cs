/*
 * Gathers the config tables as public fields on one singleton manager, so other scripts reach all
 * of them through a single shared object.
 */
using LitJson;
using UnityEngine;

public class ConfigManager : MonoSingleton<ConfigManager>
{
    public SignInConfig SignInConfig;
    public SkinConfig SkinConfig;
    public SkillConfig skillConfig;
    public SkillDetailedConfig skillDetailedConfig;
    public TailConfig tailConfig;
    public WeaponConfig weaponConfig;
    public LevelInfoConfig levelInfoConfig;
    public EnemyPropConfig enemyPropConfig;
}
