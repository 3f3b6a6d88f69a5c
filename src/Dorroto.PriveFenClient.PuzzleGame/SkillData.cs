using System.Collections.Generic;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// スキルマスターのデータクラス
	/// </summary>
	[System.Serializable]
	public class SkillData
	{
		/// <summary>
		/// ステータス変化データ
		/// </summary>
		public struct StatusChange
		{
			/// <summary>
			/// 対象ステータス
			/// </summary>
			public Status targetStatus;

			/// <summary>
			/// ステータス変化地
			/// </summary>
			public int value;

			/// <summary>
			/// 増減（T:増加 / F:減少)
			/// </summary>
			public bool isIncrease;
		};

		/// <summary>
		/// 異常状態の解除データ
		/// </summary>
		public struct ReleaseDebuff
		{
			/// <summary>
			/// 対象の異常状態
			/// </summary>
			public StateAbnomal stateAbnomal;

			/// <summary>
			/// 異常状態解除値
			/// </summary>
			public int value;
		};

		/// <summary>
		/// 異常状態の無効化データ
		/// </summary>
		public struct InvalidationDebuff
		{
			/// <summary>
			/// 対象の異常状態
			/// </summary>
			public StateAbnomal stateAbnomal;

			/// <summary>
			/// 異常状態の無効化値（n▲ターン攻撃を受けた場合を無効化）
			/// </summary>
			public int value;
		};

		/// <summary>
		/// 異常状態の付与データ
		/// </summary>
		public struct AddDebuff
		{
			/// <summary>
			/// 対象の異常状態
			/// </summary>
			public StateAbnomal stateAbnomal;

			/// <summary>
			/// 異常状態付与値（付与確率の場合のみ使用する）
			/// </summary>
			public int value;
			
			/// <summary>
			/// 毒状態の付与値（毒状態付与時のみ使用する）
			/// </summary>
			public int poisonValue;
		};

		/// <summary>
		/// なる可-カスタム参照用ID
		/// </summary>
		public int id;

		/// <summary>
		/// スキル名
		/// </summary>
		public string name;

		/// <summary>
		/// スキルの説明
		/// </summary>
		public string description;

		/// <summary>
		/// スキルグループID
		/// </summary>
		public int groupId;

		/// <summary>
		/// スキル発動条件
		/// </summary>
		public SkillTriggerData trigger;

		/// <summary>
		/// エフェクトマスターへの参照ID
		/// </summary>
		public int effectId;

		/// <summary>
		/// サウンドマスターへの参照ID
		/// </summary>
		public int soundId;

		/// <summary>
		/// 持続ターン数
		/// </summary>
		public int turn;

		/// <summary>
		/// 対象（単体、味方、敵）
		/// </summary>
		public Target targetDirection;

		/// <summary>
		/// 響く(全体、前後)
		/// </summary>
		public Range targetRange;

		/// <summary>
		/// 対象人数
		/// </summary>
		public int targetCount;

		/// <summary>
		/// ダメージ変化の種類(回復量増加,攻撃力依存ダメージ(n▲％),敵の残りHP依存ダメージ(n▲%の割合ダメージ))
		/// </summary>
		public DamageType damageType;

		/// <summary>
		///  ダメージ量
		/// </summary>
		public int damageValue;

		/// <summary>
		/// ステータス変化
		/// </summary>
		public List<StatusChange> statusChanges;

		/// <summary>
		/// 回復の種類(定数値回復,攻撃力依存回復(%▲増加),相手の残りHP依存回復)
		/// </summary>
		public DamageType recoveryType;

		/// <summary>
		/// 回復量
		/// </summary>
		public int recoveryValue;

		/// <summary>
		/// 軽減ダメージ(定数値%30軽減等)
		/// </summary>
		public int reductionDamageValue;

		/// <summary>
		/// タイム計算時の加算値(スキル効果により、一手ごとに60秒減算の場合60)
		/// </summary>
		public int addTimeValue;

		/// <summary>
		/// コンボ加算時の加算値
		/// </summary>
		public int comboValue;

		/// <summary>
		/// 異常状態解除データ
		/// </summary>
		public List<ReleaseDebuff> releaseDebuffs;

		/// <summary>
		/// 異常状態無効化データ
		/// </summary>
		public List<InvalidationDebuff> invalidationDebuffs;

		/// <summary>
		/// 異常状態付与データ
		/// </summary>
		public List<AddDebuff> addDebuffs;

		/// <summary>
		///  パズル画面上ある減少枚数
		/// </summary>
		public int pieceDecreaseValue;

		/// <summary>
		/// 変更対象の色
		/// </summary>
		public List<PieceColor> changeTargetColor;

		/// <summary>
		/// 変更方向
		/// </summary>
		public PieceColor changeDirection;

		/// <summary>
		/// 変更枚数
		/// </summary>
		public int changeValue;

		/// <summary>
		///  parmeter16	[エフェクト]ジャミング配置枚数
		/// </summary>
		public int placementJammingCount;

		/// <summary>
		/// [エフェクト]フリーズ配置枚数
		/// </summary>
		public int placementFreezeCount;

		/// <summary>
		/// [エフェクト]爆弾配置枚数
		/// </summary>
		public int placementBombCount;
	}
}
