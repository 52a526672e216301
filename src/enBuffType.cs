//Buff类型
public enum enBuffType
{
	/// <summary>
	/// Zero, so default(enBuffType) and any enBuffType field never set equal BuffType_None.
	/// </summary>
	BuffType_None = 0,						//无

	BuffType_MoveSpeed = 1,					//移动速度增益
	BuffType_Sprint = 2,					//猎豹BUFF——冲刺
	BuffType_Pig_Sprint = 3,				//猪Buff——冲啊
	BuffType_AttackSpeed = 4,               //攻速

    //因素 受到该技能的影响增益
    BuffType_RayStat = 5,                   //光环状态
	/// <summary>
	/// Members from here through 37 carry explicit values, so reordering these lines changes no
	/// number.
	/// </summary>
	BuffType_FireStat = 6,                  //火焰状态
	BuffType_EnenoStat = 7,                 //能量状态
    BuffType_Vertigo = 8,                   //眩晕
    BuffType_FrozenStat = 9,                //冰冻状态
    BuffType_IntervaloAddHp = 10,           //间隔加血
    /// <summary>
    /// Same comment text as BuffType_IntervaloHit_Tower below, but the values differ: 11 here, 77
    /// there, so the two never compare equal.
    /// </summary>
    BuffType_IntervaloHit = 11,             //间隔施法塔
    BuffType_AddDefence = 12,               //增加防御力
    BuffType_AddAttack = 13,                //增加攻击力
    /// <summary>
    /// The percentage variant, BuffType_DestoryArmorPercent, is a separate member with the implicit
    /// value 78.
    /// </summary>
    BuffType_DestoryArmor = 14,             //破防
    BuffType_CritRate = 15,                 //暴击率
    BuffType_CritDamage = 16,               //暴击伤害

	BuffType_HP_Max = 17,//HP回复   

	BuffType_FireAttack = 18,//火焰攻击
	BuffType_IceAttack = 19,//冰冻攻击

    BuffType_KillMonsterCoin = 20,               //杀怪获得金币

	BuffType_ConsumeMPRate = 21,            //死亡爆炸塔魔法消耗减少 Buff
	BuffType_KillMonsterMP = 22,            //杀怪获得魔力值数值 Buff
	BuffType_BuyTrapSale = 23,               //购买陷阱打折 Buff

	BuffType_DamageImmunity = 24,            //免疫伤害
    BuffType_DamageImmunity_Player = 25,    //免疫英雄对自己的技能伤害
    BuffType_DamageImmunity_Trap = 26,      //免疫陷阱对自己的伤害
    BuffType_Dodge = 27,                    //闪避

    BuffType_AtkCD = 28,					//减少防御塔攻击间隔 Buff

    BuffType_Add_Damage = 29,               //增益的伤害
    BuffType_ResurgenceDamageImmunity = 30, //死亡重生保护技能(免疫伤害一定次数)
    BuffType_HP_Crit = 31,                  //生命攻击
    BuffType_SuckBlood = 32,//吸血

    BuffType_Anger = 33,//愤怒

    BuffType_Business = 34,//生意

    BuffType_StartCoin = 35,//前N波奖励
    BuffType_EndCoin = 36,//后N波奖励

    /// <summary>
    /// After 37 the next value is 40, so 38 and 39 name nothing. Casting them to enBuffType still
    /// compiles and yields an unnamed value, and Enum.IsDefined returns false for it.
    /// </summary>
    BuffType_AtkLength = 37,//击杀距离

    //属性增益
    BuffType_Fire_Damage = 40,              //火焰伤害增益
    BuffType_Ice_Damage = 41,               //冰冻伤害增益
    BuffType_Electricity_Damage = 42,       //雷电伤害增益
    BuffType_Holy_Damage = 43,              //光明伤害增益
    BuffType_Poison_Damage = 44,            //毒素伤害增益
    BuffType_Arcane_Damage = 45,            //奥术伤害增益

    //属性防御
    BuffType_Fire_Defend = 46,              //火焰防御增益
    BuffType_Ice_Defend = 47,               //冰冻防御增益
    BuffType_Electricity_Defend = 48,       //雷电防御增益
    BuffType_Holy_Defend = 49,              //光明防御增益
    BuffType_Poison_Defend = 50,            //毒素防御增益
    BuffType_Arcane_Defend = 51,            //奥术防御增益

    //昆仑炫光武器
    BuffType_Sanshe = 52,                    //散射
    BuffType_Shixue = 53,                    //噬血

    BuffType_ZhiMingYiJi = 54,              //致命一击

    /// <summary>
    /// Value 55 is skipped between 54 and 56, so (enBuffType)55 is also undefined.
    /// </summary>
    BuffType_ChuanYunJian_Shengjie = 56,    //穿云箭-升阶
    BuffType_Fuhuo = 57,                    //复活

    BuffType_Trap_Talent_Skill = 58,        //默认陷阱伤害被天赋提高

    BuffType_Weakness = 59,                 //弱点

    //兽族炫光武器
    BuffType_Interval_Buff = 60,            //间隔发动Buff
    BuffType_Rate_Buff = 61,                //百分比Buff

    BuffType_Idle_Repair = 62,              //闲置修复
    BuffType_Final_Damage = 63,             //最终伤害

    //悟炼系统
    BuffType_AutoAddHpUp = 64,              //持续性回血
    /// <summary>
    /// Shares its comment with value 54 but is a distinct member, 65, so a check for one does not
    /// match the other.
    /// </summary>
    BuffType_ZhiMingYiJi_Hero = 65,         //致命一击
    BuffType_SkillCD = 66,                  //技能CD

    //怪物增益
    BuffType_Monster_Shield = 67,           //怪物护盾
    BuffType_Shield = 68,                   //护盾
    BuffType_DeadBackCoin = 69,             //死亡奖励金币
    BuffType_DeadBomb = 70,                 //召唤怪
    BuffType_Damage = 71,                   //造成伤害数值
    BuffType_DamageUp = 72,                 //受到伤害加成
    BuffType_electricityAttack = 73,        //电弱点
    BuffType_MonsterDeadBomb = 74,          //怪物死亡召唤怪物
    /// <summary>
    /// Last explicit value before an unnumbered run. Every member below up to
    /// BuffType_Damage_Reduction counts up by one from this 75.
    /// </summary>
    BuffType_ChuanTouJian = 75,             //穿透属性
    /// <summary>
    /// No initializer, so this is 76. Inserting or removing any member in this run shifts the value
    /// of every later unnumbered member by one.
    /// </summary>
    BuffType_Idle_Repair_1,                    //闲置修复
    BuffType_IntervaloHit_Tower,            //间隔施法塔
    BuffType_DestoryArmorPercent,           //破防百分比
    BuffType_Physical_Defense,              //物理防御
    BuffType_Monster_Bloodthirsty,		           //怪物嗜血
    BuffType_Monster_Crazy,		           //怪物狂暴
    BuffType_Monster_Crazy_MoveSpeed,           //怪物狂暴移速
    /// <summary>
    /// Implicit value 83, the monster variant. BuffType_Silence on the next line is 84.
    /// </summary>
    BuffType_Monster_Silence,                //怪物沉默
    BuffType_Silence,                        //沉默
    BuffType_Intervalo_Scope_Attack,        //范围间隔加血
    BuffType_Monster_Zuandi,                //怪物钻地
    BuffType_Monster_Rage,                  //怪物狂暴技能
    /// <summary>
    /// Implicit value 88, distinct from BuffType_AddAttack at 13.
    /// </summary>
    BuffType_Add_AttackForce,                  //增加攻击力无视防御
    BuffType_Monster_Frost,                    //怪物冰冻
    BuffType_Boss_Rage,                        //boss跑的贼快- -
    BuffType_Monster_Frost_CD,                 //怪物冰冻冷却
    /// <summary>
    /// Implicit value 92. Seven more unnumbered members appended here would take 93 to 99, and an
    /// eighth would get 100. C# allows repeated enum values, so that eighth would silently equal
    /// BuffType_Hero_Skill_MP.
    /// </summary>
    BuffType_Damage_Reduction,                 //伤害减免

    //英雄技能增益
    BuffType_Hero_Skill_MP = 100,                    //技能-魔力恢复
    BuffType_Hero_Skill_Damage_Strengthen = 101,    //技能（最终）-伤害强化
    BuffType_Hero_Skill_Buff_Strengthen = 102,      //技能-持续时间强化
    BuffType_Hero_Buff_Strengthen = 103,            //英雄-buff效果强化

    //装备
    BuffType_Equip_CritRate = 150,                  //装备-暴击率
    BuffType_Equip_AttackSpeed = 151,               //装备-攻速
    BuffType_Equip_AttackRange = 152,               //装备-范围
    BuffType_Equip_MP_Recover = 153,                 //装备-魔力恢复

    //奇幻系列增益状态
    BuffType_Distance_Damage=201,                    //配合远程类英雄的增益状态
    BuffType_Multiple_Attacks=202,                   //配合多重射击英雄的增益状态
    BuffType_Chuanyunjian_Bomb=203,                  //穿云剑英雄爆炸增益状态
    BuffType_Archer_Crit=211,                        //弓箭英雄暴击状态
    BuffType_Archer_Duration=212,                    //弓箭英雄暴击buff持续时间
    BuffType_Archer_Burst=216,                       //弓箭英雄暴风爆破状态
    BuffType_Archer_Burst_Penetration=217,           //穿透怪物数量
    BuffType_Archer_Mirror_Strong=221,               //无GG英雄镜像力量
    BuffType_Archer_Mirror_Duration=222,             //无GG英雄镜像时长
    BuffType_Archer_Mirror_MP=223,                   //无GG英雄镜像魔力持续时长
    BuffType_Archer_Mirror_MP_Add=224,               //无GG英雄镜像魔力增益
    BuffType_Archer_Field_Range=226,                 //冰雪英雄冰霜领域范围
    BuffType_Archer_Field_Speede=227,                //冰雪英雄冰霜领域减速比例
    BuffType_Archer_Field_Duration=228,              //冰雪英雄冰霜领域buff时长
    BuffType_Archer_Star_Guard=231,                  //牧人英雄星盾
    BuffType_Archer_Star_Guard_Duration=232,         //牧人英雄星盾持续时间
    BuffType_Archer_Star_Guard_Attack=233,           //牧人英雄星盾攻击
    BuffType_Archer_Star_Guard_Count=234,            //牧人英雄星盾释放个数
    
    /// <summary>
    /// The trap and tower group spans 301 to 380 with irregular gaps, such as 304, 309 and 313–314.
    /// New members here need an explicit value that is not yet used.
    /// </summary>
    BuffType_Trap_Poison=301,                    //毒雷陷阱中毒状态
    BuffType_Tower_Poison=302,                   //塔中毒debuff状态
    BuffType_Trap_Poison_Ball=303,               //毒粉球状态
    BuffType_Trap_Ice_MoveSpeed=305,             //冰冻陷阱移速比例
    BuffType_Trap_Ice_Time=306,                  //冰冻陷阱冰冻时间
    BuffType_Trap_Ice_Awaken=307,                //冰冻陷阱死亡状态觉醒
    BuffType_Trap_Ice_Smash=308,                 //冰冻陷阱冰块随机属性
    BuffType_Trap_Bomb_Range=310,                //爆炸陷阱范围
    BuffType_Trap_CritRate=311,                  //暴击陷阱暴击率
    BuffType_Trap_Poison_Awaken=312,             //毒球陷阱二次爆炸概率
    BuffType_Trap_Duration=315,                  //陷阱类buff时长
    BuffType_Tower_Decrease=320,                 //塔攻速、减速塔减速比例
    BuffType_Trap_Dici=325,                      //地刺陷阱巡逻阶段
    BuffType_Trap_Dici_Awaken=326,               //地刺陷阱死亡状态觉醒
    BuffType_Trap_Qiege=330,                     //切割陷阱增加伤害比例
    BuffType_Trap_Qiege_Awaken=331,              //切割陷阱恶魔来袭状态
    BuffType_Trap_Stone=335,                     //巨石击退陷阱击退次数
    BuffType_Trap_Stone_Awaken=336,              //巨石击退陷阱死亡状态
    BuffType_Fear_Status=340,                    //恐惧状态
    BuffType_Trap_Scarecrow_Fear=341,            //恐惧稻草人陷阱时间
    BuffType_Trap_Teleport=345,                  //地狱超市陷阱
    BuffType_Trap_Teleport_Awaken=346,           //地狱超市陷阱死亡状态
    BuffType_Trap_Teleport_Hurt=347,             //地狱超市陷阱伤害
    BuffType_Tower_Fire=350,                     //火焰塔持有者状态
    BuffType_Tower_Fire_Awaken=351,              //火焰塔死亡状态觉醒
    BuffType_Tower_JiGuang=355,                  //激光塔击退
    BuffType_Tower_JiGuang_Awaken=356,              //激光塔死亡状态觉醒
    BuffType_Trap_Fire_Awaken=360,                  //火焰陷阱死亡状态觉醒
    BuffType_Tower_Nu_Awaken=365,                  //弩陷阱死亡状态觉醒
    BuffType_Tower_Pao_Awaken=370,                  //炮陷阱死亡状态觉醒
    BuffType_Tower_Ice_Awaken=375,                  //冰冻塔死亡状态觉醒
    /// <summary>
    /// Highest value in the trap and tower group. Nothing is defined between 381 and 600.
    /// </summary>
    BuffType_Tower_Lei=380, 					 //lei塔状态

    //幸运系统
    BuffType_Luck_AttackSpeed = 601,                //幸运row-攻击速度
    BuffType_Luck_HP_Damage = 602,                  //幸运row-生命伤害
    BuffType_Luck_FireStat = 603,               //幸运row-火焰状态
}
