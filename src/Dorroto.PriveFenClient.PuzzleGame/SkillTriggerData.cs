using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// スキル発動条件マスター
	/// </summary>
	[System.Serializable]
	public class SkillTriggerData
	{
		/// <summary>
		/// ID
		/// </summary>
		public int id;

		/// <summary>
		/// スキル発動条件画面表示用の名前
		/// </summary>
		public string name;

		/// <summary>
		/// スキル発動時のHP下限値
		/// </summary>
		public int hpLowerLimit;

		/// <summary>
		/// スキル発動時のHP上限値
		/// </summary>
		public int hpUpperLimit;

		/// <summary>
		/// 戦闘中、火属性を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsFire;

		/// <summary>
		/// 戦闘中、水属性を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsWater;

		/// <summary>
		/// 戦闘中、風属性を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsWind;

		/// <summary>
		/// 戦闘中、光属性を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsLight;

		/// <summary>
		/// 戦闘中、闇属性を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsDark;

		/// <summary>
		/// 戦闘中、ケダモノを含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsDevil;

		/// <summary>
		/// 戦闘中、精霊を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsSpirit;

		/// <summary>
		/// 戦闘中、竜を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsDragon;

		/// <summary>
		/// 戦闘中、神を含む攻撃をしてきた場合スキルを発動する
		/// </summary>
		public bool IsGod;

		/// <summary>
		/// 火属性相手に攻撃を受けた場合、このスキルを発動する
		/// </summary>
		public bool IsUnderAttackFire;

		/// <summary>
		/// 水属性相手に攻撃を受けた場合、このスキルを発動する
		/// </summary>
		public bool IsUnderAttackWater;

		/// <summary>
		/// 風属性相手に攻撃を受けた場合、このスキルを発動する
		/// </summary>
		public bool IsUnderAttackWind;

		/// <summary>
		/// 光属性相手に攻撃を受けた場合、このスキルを発動する
		/// </summary>
		public bool IsUnderAttackLight;

		/// <summary>
		/// 闇属性相手に攻撃を受けた場合、このスキルを発動する
		/// </summary>
		public bool IsUnderAttackDark;

		/// <summary>
		/// 敵の残りHPがn%以下になった時スキル発動
		/// </summary>
		public int enemyRemainingHp;
		
		/// <summary>
		/// 指定n手ごとにスキルを発動(1を指定した場合は毎ターン発生する)
		/// </summary>
		public int enemySpecifyTurn;

		/// <summary>
		/// 戦闘、n手目にスキルを発動
		/// </summary>
		public int enemyCertainTurn;
	}
}
