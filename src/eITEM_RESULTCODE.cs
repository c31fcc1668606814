/// <summary>
/// Item results mix successes and failures across many features. Success is a named value per
/// feature, not zero. For example, card lose succeeds at 1 and card sell at 59.
/// </summary>
public enum eITEM_RESULTCODE
{
	/// <summary>
	/// Zero is a failure here, so an unset result field reads as a card-lose failure.
	/// </summary>
	RC_CARDLOSE_FAILED	= 0,	// 卡牌回收失败
	RC_CARDLOSE_SUCCESS	= 1,	// 卡牌回收成功
	RC_ITEMLOSE_FAILED	= 2,	// 道具减少失败
	RC_ITEMLOSE_SUCCESS	= 3,	// 道具减少成功
	RC_CARD_BIOGRAPHY_INVALID	= 4,	// 卡牌进化非法
	RC_CARD_BIOGRAPHY_FAILED	= 5,	// 卡牌进化失败
	RC_CARD_BIOGRAPHY_SUCCESS	= 6,	// 卡牌进化成功
	RC_CARD_BIOGRAPHY_INVALIDSTATE	= 7,	// 卡牌进化状态非法
	RC_CARD_BIOGRAPHY_INVALIDPOS	= 8,	// 卡牌进化位置非法
	RC_CARD_BIOGRAPHY_EVOLVE_MAT_NOEXITS	= 9,	// 卡牌进化材料不足
	RC_CARD_BIOGRAPHY_EVOLVE_MAT_NO_ENOUGH	= 10,	// 卡牌进化背包材料数量不足
	RC_CARD_BIOGRAPHY_NONEWPOS	= 11,	// 背包满
	RC_CARD_BIOGRAPHY_CARD_NOEXITS	= 12,	// 卡牌不存在
	RC_CARD_RECRUIT_FAILED	= 13,	// 卡牌招募失败
	RC_CARD_RECRUIT_SUCCESS	= 14,	// 卡牌招募成功
	RC_CARD_RECRUIT_DIAMOND_NOTHING_FAILED	= 15,	// 卡牌圈钻石招募未找到
	RC_CARD_RECRUIT_DIAMOND_NO_NOTHING	= 16,	// 卡牌圈钻石招募无可用招募
	RC_CARD_RECRUIT_DIAMOND_TIMEERROR	= 17,	// 卡牌圈钻石招募时间检查失败
	RC_CARD_RECRUIT_DIAMOND_NO_ENOUGH	= 18,	// 卡牌圈钻石不足
	RC_CARD_RECRUIT_DEDUCT_DIAMOND_FAILED	= 19,	// 卡牌圈钻石扣除失败
	RC_CARD_RECRUIT_FRIENDPOINT_NOTHING_FAILED	= 20,	// 卡牌圈金币招募未找到
	RC_CARD_RECRUIT_FRIENDPOINT_NO_NOTHING	= 21,	// 卡牌圈金币招募无可用招募
	RC_CARD_RECRUIT_FRIENDPOINT_TIMEERROR	= 22,	// 卡牌圈金币招募时间检查失败
	RC_CARD_RECRUIT_FRIENDPOINT_NO_ENOUGH	= 23,	// 卡牌圈金币不足
	RC_CARD_RECRUIT_DEDUCT_FRIENDPOINT_FAILED	= 24,	// 卡牌圈金币扣除失败
	RC_CARD_RECRUIT_CARDNOEXITS	= 25,	// 卡牌圈圈未找到
	RC_CARD_DEVOUR_INVALID	= 26,	// 卡牌暴食非法
	/// <summary>
	/// This name joins two codes into one value, 27. Match it by number, since there is no separate
	/// devour success or fail name.
	/// </summary>
	RC_CARD_DEVOUR_FAILRC_CARD_DEVOUR_SUCCESS	= 27,	// 卡牌暴食成功
	RC_CARD_DEVOUR_INVALIDSTATE	= 28,	// 卡牌暴食状态非法
	RC_CARD_DEVOUR_INVALIDPOS	= 29,	// 卡牌暴食位置非法
	RC_CARD_DEVOUR_NOTME	= 30,	// 卡牌暴食不是自己
	RC_CARD_DEVOUR_NOTDEVOURCARD	= 31,	// 卡牌暴食非存在的暴食卡牌
	RC_CARD_DEVOUR_MONEYNOENOUGH	= 32,	// 卡牌暴食消耗的金币不足
	RC_CARD_DEVOUR_CARDNOEXITS	= 33,	// 卡牌暴食的卡牌不存在
	RC_CARD_INTENSIFY_INVALID	= 34,	// 卡牌强化非法
	RC_CARD_INTENSIFY_FAILED	= 35,	// 卡牌强化失败
	RC_CARD_INTENSIFY_SUCCESS	= 36,	// 卡牌强化成功
	RC_CARD_INTENSIFY_INVALIDSTATE	= 37,	// 卡牌强化状态非法
	RC_CARD_INTENSIFY_INVALIDPOS	= 38,	// 卡牌强化位置非法
	RC_CARD_INTENSIFY_NEEDMATERIALSNOEXITS	= 39,	// 卡牌强化材料不足
	RC_CARD_INTENSIFY_SOULPOINTNOENOUGH	= 40,	// 卡牌强化消耗猎魂值不足
	RC_CARD_INTENSIFY_MAXLV	= 41,	// 卡牌强化已经是最大等级
	RC_CARD_INTENSIFY_DEDUCT_SOULPOINT_FAILED	= 42,	// 卡牌强化扣除精魄失败
	RC_CARD_INTENSIFY_CARDNOEXITS	= 43,	// 卡牌强化时卡牌不存在
	RC_CARD_RANKUP_INVALID	= 44,	// 卡牌阶位非法
	RC_CARD_RANKUP_FAILED	= 45,	// 卡牌阶位失败
	RC_CARD_RANKUP_SUCCESS	= 46,	// 卡牌阶位成功
	RC_CARD_RANKUP_INVALIDSTATE	= 47,	// 卡牌阶位状态非法
	RC_CARD_RANKUP_INVALIDPOS	= 48,	// 卡牌阶位位置非法
	RC_CARD_RANKUP_SAMECARD	= 49,	// 卡牌阶位不能是相同名称
	RC_CARD_RANKUP_NORANKUP	= 50,	// 没有可升阶卡牌
	RC_CARD_RANKUP_LV_ERROR	= 51,	// 卡牌未满足升阶等级
	RC_CARD_RANKUP_MONEYNOENOUGH	= 52,	// 卡牌升阶金币不足
	RC_CARD_RANKUP_NEEDMATERIALSNOEXITS	= 53,	// 卡牌升阶材料不足
	RC_CARD_RANKUP_DEDUCT_MONEY_FAILED	= 54,	// 卡牌升阶扣除金币失败
	RC_CARD_RANKUP_CARDNOEXITS	= 55,	// 卡牌升阶时卡牌不存在
	RC_CARD_SELL_INVALID	= 56,	// 卡牌出售非法
	RC_CARD_SELL_FAILED	= 57,	// 卡牌出售失败
	RC_CARD_SELL_SELLCARDLVFAILED	= 58,	// 卡牌出售时卡牌等级不满足
	RC_CARD_SELL_SUCCESS	= 59,	// 卡牌出售成功
	RC_CARD_SELL_INVALIDSTATE	= 60,	// 卡牌出售状态非法
	RC_CARD_SELL_INVALIDPOS	= 61,	// 卡牌出售位置非法
	RC_CARD_SELL_CARDNOEXITS	= 62,	// 卡牌出售的卡牌不存在
	RC_CARD_SELL_LOCKED	= 63,	// 卡牌出售的卡牌被锁定
	RC_EQUIP_BAPTIZE_INVALID	= 64,	// 装备洗练非法
	RC_EQUIP_BAPTIZE_FAILED	= 65,	// 装备洗练失败
	RC_EQUIP_BAPTIZE_SUCCESS	= 66,	// 装备洗练成功
	RC_EQUIP_BAPTIZE_NOEQUIP	= 67,	// 装备洗练未找到装备
	RC_EQUIP_BAPTIZE_INVALIDSTATE	= 68,	// 装备洗练状态非法
	RC_EQUIP_BAPTIZE_INVALIDPOS	= 69,	// 装备洗练位置非法
	RC_EQUIP_BAPTIZE_SOULPOINTNOENOUGH	= 70,	// 装备洗练猎魂点不足
	RC_EQUIP_BAPTIZE_EQUIPBAPTIZE_LV	= 71,	// 装备洗练等级检查失败
	RC_EQUIP_BAPTIZE_DEDUCT_SOULPOINT_FAILED	= 72,	// 装备洗练扣除精魄失败
	RC_EQUIP_BAPTIZE_CARDNOEXITS	= 73,	// 装备洗练时找不到卡牌
	RC_EQUIP_BAPTIZE_EQUIPNOEXITS	= 74,	// 装备洗练时找不到装备
	/// <summary>
	/// The composite group runs from 75 to 84. New codes go at the end so the server numbering
	/// stays aligned.
	/// </summary>
	RC_ARMSSYMBOL_COMPOSITE_INVALID	= 75,	// 战魂合成非法
	RC_ARMSSYMBOL_COMPOSITE_FAILED	= 76,	// 战魂合成失败
	RC_ARMSSYMBOL_COMPOSITE_SUCCESS	= 77,	// 战魂合成成功
	RC_ARMSSYMBOL_COMPOSITE_INVALIDSTATE	= 78,	// 战魂合成状态非法
	RC_ARMSSYMBOL_COMPOSITE_INVALIDPOS	= 79,	// 战魂合成位置非法
	RC_ARMSSYMBOL_COMPOSITE_NOCOMPOSITE	= 80,	// 战魂合成未找到
	RC_ARMSSYMBOL_COMPOSITE_NEEDMATERIALSNOEXITS	= 81,	// 战魂合成材料不足
	RC_ARMSSYMBOL_COMPOSITE_NEEDMATERIALSINCONFORMITY	= 82,	// 战魂合成材料不符
	RC_ARMSSYMBOL_COMPOSITE_NUM	= 83,	// 战魂合成数量不足
	RC_ARMSSYMBOL_ITEM_NOEXITS	= 84,	// 战魂合成未找到战魂
}
