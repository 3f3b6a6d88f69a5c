/*
 * Builds per-id ally and enemy status records for the puzzle battle, mixing fixed per-id tables
 * with random stats. SetAllyStatusData and SetEnemyStatus are the public entry points; they call
 * the private lookup methods, which switch on the id and send every id outside 0 to 5 to a default
 * branch. No state is kept between calls, so each call returns a newly built object whose random
 * values differ from call to call.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class DebugData
    {
        public DebugData()
        {
        }

        /// <summary>
        /// Uses the int overload of Random.Range, whose upper bound is exclusive, so maxHp falls in
        /// 1000 to 9999 and atk and heal in 100 to 999.
        /// </summary>
        public AllyStatusData SetAllyStatusData(int id)
        {
            var data = new AllyStatusData();
            data.id = id;
            data.maxHp = Random.Range(1000, 10000);
            // hp must be assigned after maxHp so the ally starts at full health.
            data.hp = data.maxHp;
            data.atk = Random.Range(100, 1000);
            data.heal = Random.Range(100, 1000);
            data.factor = 1;
            data.skill = SetAllySkill(id);
            // Reads pieceCount from the skill just built, so this line must stay after the
            // SetAllySkill call. Every branch there sets pieceCount to 20, so skillMaxTurn is
            // always 20, with skillTurn starting at 0.
            data.skillMaxTurn = data.skill.pieceCount;
            data.skillTurn = 0;
            data.sealedSkillTurn = 0;
            data.leaderSkill = SetLeaderSkill(id);
            data.attr = SetAttribute(id);
            data.race = SetRace(id);
            return data;
        }

        /// <summary>
        /// Each id fills in only the fields its branch names (damageMagni, fixedDamage,
        /// perceDamage, or a color change), and every other AllySkillData field keeps its default.
        /// </summary>
        private AllySkillData SetAllySkill(int id)
        {
            var skill = new AllySkillData();
            switch (id)
            {
                case 0:
                    skill.pieceCount = 20;
                    skill.damageMagni = 2.5f;
                    break;

                case 1:
                    skill.pieceCount = 20;
                    skill.fixedDamage = 99999;
                    break;

                case 2:
                    skill.pieceCount = 20;
                    skill.perceDamage = 0.5f;
                    break;

                case 3:
                    skill.pieceCount = 20;
                    skill.damageMagni = 10.0f;
                    break;

                case 4:
                    skill.pieceCount = 20;
                    skill.fixedDamage = 100000;
                    break;

                // The target list holds every listed color except DARK, which is also the
                // changeColor. The default branch mirrors this, leaving LIFE out of its list and
                // using LIFE as changeColor.
                case 5:
                    skill.pieceCount = 20;
                    skill.targetColors = new System.Collections.Generic.List<PieceColor>()
                    {
                        PieceColor.FIRE,
                        PieceColor.WIND,
                        PieceColor.WATER,
                        PieceColor.LIGHT,
                        PieceColor.LIFE,
                        PieceColor.MIRACLE,
                        PieceColor.BOMB,
                        PieceColor.JAMMING,
                        PieceColor.FREEZE,
                    };
                    skill.changeColor = PieceColor.DARK;
                    skill.pieceCountRate = 100;
                    break;

                default:
                    skill.pieceCount = 20;
                    skill.targetColors = new System.Collections.Generic.List<PieceColor>()
                    {
                        PieceColor.FIRE,
                        PieceColor.WIND,
                        PieceColor.WATER,
                        PieceColor.LIGHT,
                        PieceColor.DARK,
                        PieceColor.MIRACLE,
                        PieceColor.BOMB,
                        PieceColor.JAMMING,
                        PieceColor.FREEZE,
                    };
                    skill.changeColor = PieceColor.LIFE;
                    skill.pieceCountRate = 100;
                    break;
            }
            return skill;
        }

        /// <summary>
        /// Shared by ally and enemy setup, so an ally and an enemy with the same id get the same
        /// attribute. Ids 1 and 4 both map to WATER, and the default matches id 2 (FIRE).
        /// </summary>
        private Attribute SetAttribute(int id)
        {
            Attribute attr;
            switch (id)
            {
                case 0:
                    attr = Attribute.WIND;
                    break;
                case 1:
                    attr = Attribute.WATER;
                    break;
                case 2:
                    attr = Attribute.FIRE;
                    break;
                case 3:
                    attr = Attribute.LIGHT;
                    break;
                case 4:
                    attr = Attribute.WATER;
                    break;
                case 5:
                    attr = Attribute.DARK;
                    break;
                default:
                    attr = Attribute.FIRE;
                    break;
            }
            return attr;
        }

        /// <summary>
        /// Like SetAttribute, this table is shared by allies and enemies. Ids 1 and 2 give DRAGON,
        /// 3 and 4 give SPIRIT, and 5 gives DEVIL, the same value as the default.
        /// </summary>
        private Races SetRace(int id)
        {
            Races race;
            switch (id)
            {
                case 0:
                    race = Races.GOD;
                    break;
                case 1:
                    race = Races.DRAGON;
                    break;
                case 2:
                    race = Races.DRAGON;
                    break;
                case 3:
                    race = Races.SPIRIT;
                    break;
                case 4:
                    race = Races.SPIRIT;
                    break;
                case 5:
                    race = Races.DEVIL;
                    break;
                default:
                    race = Races.DEVIL;
                    break;
            }
            return race;
        }

        /// <summary>
        /// Each listed id sets a single multiplier and leaves the others at their LeaderSkillData
        /// defaults. Any id outside 0 to 5 gets a LeaderSkillData with no fields set here.
        /// </summary>
        private LeaderSkillData SetLeaderSkill(int id)
        {
            var skill = new LeaderSkillData();
            switch (id)
            {
                case 0:
                    skill.atkUpMagni = 2.5f;
                    break;
                case 1:
                    skill.recUpMagni = 3.0f;
                    break;
                case 2:
                    skill.atkUpMagni = 5.0f;
                    break;
                case 3:
                    skill.vitUpMagni = 10.0f;
                    break;
                case 4:
                    skill.recUpMagni = 3.0f;
                    break;
                case 5:
                    skill.atkUpMagni = 3.0f;
                    break;
                default:
                    break;
            }
            return skill;
        }

        /// <summary>
        /// Unlike the ally record, no id is stored on the result. maxHp is drawn from 50000 to
        /// 99999 because the upper bound is exclusive, while def is fixed at 500 for every enemy.
        /// </summary>
        public EnemyStatusData SetEnemyStatus(int id)
        {
            var data = new EnemyStatusData();
            data.maxHp = Random.Range(50000, 100000);
            data.hp = data.maxHp;
            data.atk = Random.Range(100, 1000);
            data.def = 500;
            data.sealedSkillTurn = 0;
            data.attr = SetAttribute(id);
            data.race = SetRace(id);
            data.size = SetSize(id);
            return data;
        }

        /// <summary>
        /// Only used for enemies. For example, id 1 or 2 gives size 4, id 0 or 5 gives size 2, and
        /// ids 3, 4 and any other id give size 1.
        /// </summary>
        private int SetSize(int id)
        {
            int size;
            switch (id)
            {
                case 0:
                    size = 2;
                    break;
                case 1:
                    size = 4;
                    break;
                case 2:
                    size = 4;
                    break;
                case 3:
                    size = 1;
                    break;
                case 4:
                    size = 1;
                    break;
                case 5:
                    size = 2;
                    break;
                default:
                    size = 1;
                    break;
            }
            return size;
        }
    }
}
