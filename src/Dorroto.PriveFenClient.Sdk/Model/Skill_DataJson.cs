/*
 * Describes skill data as a tree of mutable classes in three parallel families (leader, normal and
 * enemy skills), plus a tree of conditions. The normal and enemy roots each gather their own
 * effect classes as properties, while the leader classes are standalone types that no other class
 * here composes. Every scalar is nullable, so an absent value reads as null rather than zero or
 * false, and every nested object and list also starts null, so readers must check each level
 * before walking down it. Classes with identical fields remain separate types, so data moves
 * between families only by copying it field by field.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// Carries a single nullable rate, so an unset value stays null instead of becoming zero.
    /// </summary>
    public class Skill_Leader_skill_Status_Vitality_DataJson{
        public Skill_Leader_skill_Status_Vitality_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Same single-rate shape as the vitality class but a distinct type, so code handling both
    /// needs two overloads or a copy.
    /// </summary>
    public class Skill_Leader_skill_Status_Recovery_DataJson{
        public Skill_Leader_skill_Status_Recovery_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Holds only a rate; the normal and enemy reduction classes have the same field but are
    /// different types.
    /// </summary>
    public class Skill_Leader_skill_Reduction_DataJson{
        public Skill_Leader_skill_Reduction_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Holds a value rather than a rate, matching the normal extension class; the enemy family has
    /// no extension class.
    /// </summary>
    public class Skill_Leader_skill_Extension_DataJson{
        public Skill_Leader_skill_Extension_DataJson()
        {
        }
        
        
        public int? value { get; set; }
        
       
    }

    /// <summary>
    /// Unlike the other recovery classes it carries two numbers, rate and recovery_rate, and each
    /// can be null independently.
    /// </summary>
    public class Skill_Leader_skill_Recovery_DataJson{
        public Skill_Leader_skill_Recovery_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        public int? recovery_rate { get; set; }
        
       
    }

    /// <summary>
    /// Pairs a flag set with a rate; the normal and enemy debuff defence classes keep only the flag
    /// set and have no rate.
    /// </summary>
    public class Skill_Leader_skill_Debuff_defence_DataJson{
        public Skill_Leader_skill_Debuff_defence_DataJson()
        {
        }
        
        
        public Skill_Leader_skill_Debuff_defence_Type_DataJson type { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Five tri-state flags (true, false or null): a test written as flag == true treats null the
    /// same as false, while reading .Value on a null flag throws InvalidOperationException.
    /// </summary>
    public class Skill_Leader_skill_Debuff_defence_Type_DataJson{
        public Skill_Leader_skill_Debuff_defence_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// Adds poison_rate beside the general rate; this leader variant has neither the range of the
    /// normal variant nor the target_count of the enemy variant.
    /// </summary>
    public class Skill_Leader_skill_Debuff_granting_DataJson{
        public Skill_Leader_skill_Debuff_granting_DataJson()
        {
        }
        
        
        public Skill_Leader_skill_Debuff_granting_Type_DataJson type { get; set; }
        
        public int? rate { get; set; }
        
        public int? poison_rate { get; set; }
        
       
    }

    /// <summary>
    /// Same five flags as every other debuff type class here, yet a separate type, so each family's
    /// flags must be copied one by one.
    /// </summary>
    public class Skill_Leader_skill_Debuff_granting_Type_DataJson{
        public Skill_Leader_skill_Debuff_granting_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// Holds rate and count together; the normal combo class has the same two fields, while the
    /// enemy family has no combo class.
    /// </summary>
    public class Skill_Leader_skill_Combo_DataJson{
        public Skill_Leader_skill_Combo_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        public int? count { get; set; }
        
       
    }

    public class Skill_Leader_skill_Piece_decrease_DataJson{
        public Skill_Leader_skill_Piece_decrease_DataJson()
        {
        }
        
        
        public int? value { get; set; }
        
       
    }

    /// <summary>
    /// Root of a normal skill with ten effect slots; each is a nested object that stays null when
    /// the effect is absent, so a null check per slot shows which effects a skill has.
    /// </summary>
    public class Skill_Normal_skill_DataJson{
        public Skill_Normal_skill_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Attack_DataJson attack { get; set; }
        
        public Skill_Normal_skill_Status_DataJson status { get; set; }
        
        public Skill_Normal_skill_Reduction_DataJson reduction { get; set; }
        
        public Skill_Normal_skill_Recovery_DataJson recovery { get; set; }
        
        public Skill_Normal_skill_Extension_DataJson extension { get; set; }
        
        public Skill_Normal_skill_Debuff_release_DataJson debuff_release { get; set; }
        
        public Skill_Normal_skill_Debuff_defence_DataJson debuff_defence { get; set; }
        
        public Skill_Normal_skill_Debuff_granting_DataJson debuff_granting { get; set; }
        
        public Skill_Normal_skill_Piece_conversion_DataJson piece_conversion { get; set; }
        
        public Skill_Normal_skill_Combo_DataJson combo { get; set; }
        
       
    }

    public class Skill_Normal_skill_Attack_DataJson{
        public Skill_Normal_skill_Attack_DataJson()
        {
        }
        
        
        /// <summary>
        /// range and type are free strings with no enum behind them, so any text is accepted and
        /// comparisons depend on the exact spelling.
        /// </summary>
        public string range { get; set; }
        
        public string type { get; set; }
        
        public int? value { get; set; }
        
       
    }

    /// <summary>
    /// Splits status changes into an ally side and an enemy side; either side, and each entry under
    /// it, may be null.
    /// </summary>
    public class Skill_Normal_skill_Status_DataJson{
        public Skill_Normal_skill_Status_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Status_Ally_DataJson ally { get; set; }
        
        public Skill_Normal_skill_Status_Enemy_DataJson enemy { get; set; }
        
       
    }

    public class Skill_Normal_skill_Status_Ally_DataJson{
        public Skill_Normal_skill_Status_Ally_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Status_Ally_Attack_DataJson attack { get; set; }
        
        public Skill_Normal_skill_Status_Ally_Recovery_DataJson recovery { get; set; }
        
       
    }

    public class Skill_Normal_skill_Status_Ally_Attack_DataJson{
        public Skill_Normal_skill_Status_Ally_Attack_DataJson()
        {
        }
        
        
        public string range { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Same range and rate fields as the ally attack class but a distinct type.
    /// </summary>
    public class Skill_Normal_skill_Status_Ally_Recovery_DataJson{
        public Skill_Normal_skill_Status_Ally_Recovery_DataJson()
        {
        }
        
        
        public string range { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// The enemy side covers attack and defence, whereas the ally side covers attack and recovery.
    /// </summary>
    public class Skill_Normal_skill_Status_Enemy_DataJson{
        public Skill_Normal_skill_Status_Enemy_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Status_Enemy_Attack_DataJson attack { get; set; }
        
        public Skill_Normal_skill_Status_Enemy_Defence_DataJson defence { get; set; }
        
       
    }

    public class Skill_Normal_skill_Status_Enemy_Attack_DataJson{
        public Skill_Normal_skill_Status_Enemy_Attack_DataJson()
        {
        }
        
        
        public string range { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    public class Skill_Normal_skill_Status_Enemy_Defence_DataJson{
        public Skill_Normal_skill_Status_Enemy_Defence_DataJson()
        {
        }
        
        
        public string range { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    public class Skill_Normal_skill_Reduction_DataJson{
        public Skill_Normal_skill_Reduction_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Has both type and range strings plus a rate; the enemy recovery class keeps only range and
    /// rate.
    /// </summary>
    public class Skill_Normal_skill_Recovery_DataJson{
        public Skill_Normal_skill_Recovery_DataJson()
        {
        }
        
        
        public string type { get; set; }
        
        public string range { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    public class Skill_Normal_skill_Extension_DataJson{
        public Skill_Normal_skill_Extension_DataJson()
        {
        }
        
        
        public int? value { get; set; }
        
       
    }

    /// <summary>
    /// Wraps only the flag set with no rate, so it records which flags are set but no amount.
    /// </summary>
    public class Skill_Normal_skill_Debuff_release_DataJson{
        public Skill_Normal_skill_Debuff_release_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Debuff_release_Type_DataJson type { get; set; }
        
       
    }

    public class Skill_Normal_skill_Debuff_release_Type_DataJson{
        public Skill_Normal_skill_Debuff_release_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// Same shape as the release class, a lone flag set, but a distinct type.
    /// </summary>
    public class Skill_Normal_skill_Debuff_defence_DataJson{
        public Skill_Normal_skill_Debuff_defence_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Debuff_defence_Type_DataJson type { get; set; }
        
       
    }

    public class Skill_Normal_skill_Debuff_defence_Type_DataJson{
        public Skill_Normal_skill_Debuff_defence_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// Adds a range string beside rate and poison_rate; it is the only debuff granting variant that
    /// has a range.
    /// </summary>
    public class Skill_Normal_skill_Debuff_granting_DataJson{
        public Skill_Normal_skill_Debuff_granting_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Debuff_granting_Type_DataJson type { get; set; }
        
        public int? rate { get; set; }
        
        public int? poison_rate { get; set; }
        
        public string range { get; set; }
        
       
    }

    public class Skill_Normal_skill_Debuff_granting_Type_DataJson{
        public Skill_Normal_skill_Debuff_granting_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// The source is a set of ten flags while the destination is one string, so several kinds can
    /// map to a single target within one entry.
    /// </summary>
    public class Skill_Normal_skill_Piece_conversion_DataJson{
        public Skill_Normal_skill_Piece_conversion_DataJson()
        {
        }
        
        
        public Skill_Normal_skill_Piece_conversion_Source_DataJson source { get; set; }
        
        public string destination { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Ten tri-state flags; wall, frozen and bomb share names with the enemy piece placement
    /// fields, but here they are booleans, not numbers.
    /// </summary>
    public class Skill_Normal_skill_Piece_conversion_Source_DataJson{
        public Skill_Normal_skill_Piece_conversion_Source_DataJson()
        {
        }
        
        
        public bool? red { get; set; }
        
        public bool? blue { get; set; }
        
        public bool? green { get; set; }
        
        public bool? yellow { get; set; }
        
        public bool? purple { get; set; }
        
        public bool? heal { get; set; }
        
        public bool? frozen { get; set; }
        
        public bool? bomb { get; set; }
        
        public bool? wall { get; set; }
        
        public bool? miracle { get; set; }
        
       
    }

    public class Skill_Normal_skill_Combo_DataJson{
        public Skill_Normal_skill_Combo_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        public int? count { get; set; }
        
       
    }

    /// <summary>
    /// Root of an enemy skill with eight slots: it lacks the extension, combo and piece conversion
    /// slots of the normal root and adds piece_placement.
    /// </summary>
    public class Skill_Enemy_skill_DataJson{
        public Skill_Enemy_skill_DataJson()
        {
        }
        
        
        public Skill_Enemy_skill_Attack_DataJson attack { get; set; }
        
        public Skill_Enemy_skill_Status_DataJson status { get; set; }
        
        public Skill_Enemy_skill_Reduction_DataJson reduction { get; set; }
        
        public Skill_Enemy_skill_Recovery_DataJson recovery { get; set; }
        
        public Skill_Enemy_skill_Debuff_release_DataJson debuff_release { get; set; }
        
        public Skill_Enemy_skill_Debuff_defence_DataJson debuff_defence { get; set; }
        
        public Skill_Enemy_skill_Debuff_granting_DataJson debuff_granting { get; set; }
        
        public Skill_Enemy_skill_Piece_placement_DataJson piece_placement { get; set; }
        
       
    }

    /// <summary>
    /// Carries count, rate and target_count where the normal attack class has range, type and
    /// value; only type is shared.
    /// </summary>
    public class Skill_Enemy_skill_Attack_DataJson{
        public Skill_Enemy_skill_Attack_DataJson()
        {
        }
        
        
        public string type { get; set; }
        
        public int? count { get; set; }
        
        public int? rate { get; set; }
        
        public int? target_count { get; set; }
        
       
    }

    /// <summary>
    /// Attack and defence each carry one rate, with no ally and enemy split as in the normal status
    /// tree.
    /// </summary>
    public class Skill_Enemy_skill_Status_DataJson{
        public Skill_Enemy_skill_Status_DataJson()
        {
        }
        
        
        public Skill_Enemy_skill_Status_Attack_DataJson attack { get; set; }
        
        public Skill_Enemy_skill_Status_Defence_DataJson defence { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Status_Attack_DataJson{
        public Skill_Enemy_skill_Status_Attack_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Status_Defence_DataJson{
        public Skill_Enemy_skill_Status_Defence_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Reduction_DataJson{
        public Skill_Enemy_skill_Reduction_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Holds range and rate only, without the type string the normal recovery class has.
    /// </summary>
    public class Skill_Enemy_skill_Recovery_DataJson{
        public Skill_Enemy_skill_Recovery_DataJson()
        {
        }
        
        
        public string range { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Debuff_release_DataJson{
        public Skill_Enemy_skill_Debuff_release_DataJson()
        {
        }
        
        
        public Skill_Enemy_skill_Debuff_release_Type_DataJson type { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Debuff_release_Type_DataJson{
        public Skill_Enemy_skill_Debuff_release_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Debuff_defence_DataJson{
        public Skill_Enemy_skill_Debuff_defence_DataJson()
        {
        }
        
        
        public Skill_Enemy_skill_Debuff_defence_Type_DataJson type { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Debuff_defence_Type_DataJson{
        public Skill_Enemy_skill_Debuff_defence_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// Adds target_count beside rate and poison_rate, in place of the range string of the normal
    /// variant.
    /// </summary>
    public class Skill_Enemy_skill_Debuff_granting_DataJson{
        public Skill_Enemy_skill_Debuff_granting_DataJson()
        {
        }
        
        
        public Skill_Enemy_skill_Debuff_granting_Type_DataJson type { get; set; }
        
        public int? rate { get; set; }
        
        public int? poison_rate { get; set; }
        
        public int? target_count { get; set; }
        
       
    }

    public class Skill_Enemy_skill_Debuff_granting_Type_DataJson{
        public Skill_Enemy_skill_Debuff_granting_Type_DataJson()
        {
        }
        
        
        public bool? poison { get; set; }
        
        public bool? sealing { get; set; }
        
        public bool? injury { get; set; }
        
        public bool? disease { get; set; }
        
        public bool? paralysis { get; set; }
        
       
    }

    /// <summary>
    /// wall, frozen and bomb are numbers here, not flags as in the conversion source class; rate is
    /// a fourth independent number.
    /// </summary>
    public class Skill_Enemy_skill_Piece_placement_DataJson{
        public Skill_Enemy_skill_Piece_placement_DataJson()
        {
        }
        
        
        public int? wall { get; set; }
        
        public int? frozen { get; set; }
        
        public int? bomb { get; set; }
        
        public int? rate { get; set; }
        
       
    }

    /// <summary>
    /// Groups five kinds of condition; each slot stays null when that condition is absent.
    /// </summary>
    public class Skill_condition_DataJson{
        public Skill_condition_DataJson()
        {
        }
        
        
        public Skill_condition_Vitality_DataJson vitality { get; set; }
        
        public Skill_condition_Element_DataJson element { get; set; }
        
        public Skill_condition_Race_DataJson race { get; set; }
        
        public Skill_condition_Damage_DataJson damage { get; set; }
        
        public Skill_condition_For_enemy_DataJson for_enemy { get; set; }
        
       
    }

    public class Skill_condition_Vitality_DataJson{
        public Skill_condition_Vitality_DataJson()
        {
        }
        
        
        /// <summary>
        /// lower and upper are independent nullables; nothing here enforces lower ≤ upper or fills
        /// in a missing bound.
        /// </summary>
        public int? lower { get; set; }
        
        public int? upper { get; set; }
        
       
    }

    /// <summary>
    /// Five colour flags; the damage condition class below has the same five but is a separate
    /// type.
    /// </summary>
    public class Skill_condition_Element_DataJson{
        public Skill_condition_Element_DataJson()
        {
        }
        
        
        public bool? red { get; set; }
        
        public bool? blue { get; set; }
        
        public bool? green { get; set; }
        
        public bool? yellow { get; set; }
        
        public bool? purple { get; set; }
        
       
    }

    public class Skill_condition_Race_DataJson{
        public Skill_condition_Race_DataJson()
        {
        }
        
        
        public bool? spirit { get; set; }
        
        public bool? divine_beast { get; set; }
        
        public bool? magical_beast { get; set; }
        
        public bool? dragon { get; set; }
        
       
    }

    public class Skill_condition_Damage_DataJson{
        public Skill_condition_Damage_DataJson()
        {
        }
        
        
        public bool? red { get; set; }
        
        public bool? blue { get; set; }
        
        public bool? green { get; set; }
        
        public bool? yellow { get; set; }
        
        public bool? purple { get; set; }
        
       
    }

    /// <summary>
    /// Mixes a plain vitality number with a nested turn object, whereas the vitality condition
    /// above is a lower and upper pair.
    /// </summary>
    public class Skill_condition_For_enemy_DataJson{
        public Skill_condition_For_enemy_DataJson()
        {
        }
        
        
        public int? vitality { get; set; }
        
        public Skill_condition_For_enemy_Turn_DataJson turn { get; set; }
        
       
    }

    public class Skill_condition_For_enemy_Turn_DataJson{
        public Skill_condition_For_enemy_Turn_DataJson()
        {
        }
        
        
        /// <summary>
        /// The list starts null, not empty, so code must check it before iterating; period is a
        /// separate nullable number.
        /// </summary>
        public List<Skill_condition_For_enemy_Turn_Pointing_DataJson> pointing { get; set; }
        
        public int? period { get; set; }
        
       
    }

    /// <summary>
    /// Wraps one turn_number in its own object, so a list entry can be null and, when present, can
    /// still hold a null turn_number.
    /// </summary>
    public class Skill_condition_For_enemy_Turn_Pointing_DataJson{
        public Skill_condition_For_enemy_Turn_Pointing_DataJson()
        {
        }
        
        
        public int? turn_number { get; set; }
        
       
    }
}
