/*
 * Describes a sphere and its sphere group as trees of mutable classes. The root carries two
 * strings and eight effect slots, each a nested object that stays null when absent, and most
 * leaves are a single nullable rate. Several groups repeat the same shape, such as five debuff
 * kinds or five colours, but each repetition is its own type, so values move between them only
 * field by field. The group classes form a separate small tree that holds image version numbers.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// name and detail are plain strings; the eight object properties start null after
    /// construction, so a check per slot shows which effects are present.
    /// </summary>
    public class Sphere_DataJson{
        public Sphere_DataJson()
        {
        }
        
        
        public string name { get; set; }
        
        public string detail { get; set; }
        
        public Sphere_Status_up_DataJson status_up { get; set; }
        
        public Sphere_Debuff_resistance_DataJson debuff_resistance { get; set; }
        
        public Sphere_Debuff_DataJson debuff { get; set; }
        
        public Sphere_Recovery_DataJson recovery { get; set; }
        
        public Sphere_Damage_up_DataJson damage_up { get; set; }
        
        public Sphere_Damage_reduction_DataJson damage_reduction { get; set; }
        
        public Sphere_Skill_DataJson skill { get; set; }
        
        public Sphere_Status_DataJson status { get; set; }
        
       
    }

    /// <summary>
    /// vitality carries only a rate, while attack and recovery each add a limit object with lower
    /// and upper bounds.
    /// </summary>
    public class Sphere_Status_up_DataJson{
        public Sphere_Status_up_DataJson()
        {
        }
        
        
        public Sphere_Status_up_Vitality_DataJson vitality { get; set; }
        
        public Sphere_Status_up_Attack_DataJson attack { get; set; }
        
        public Sphere_Status_up_Recovery_DataJson recovery { get; set; }
        
       
    }

    public class Sphere_Status_up_Vitality_DataJson{
        public Sphere_Status_up_Vitality_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Status_up_Attack_DataJson{
        public Sphere_Status_up_Attack_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        public Sphere_Status_up_Attack_Limit_DataJson limit { get; set; }
        
       
    }

    public class Sphere_Status_up_Attack_Limit_DataJson{
        public Sphere_Status_up_Attack_Limit_DataJson()
        {
        }
        
        
        /// <summary>
        /// Both bounds are nullable and set independently; nothing here enforces lower ≤ upper.
        /// </summary>
        public int? lower { get; set; }
        
        public int? upper { get; set; }
        
       
    }

    public class Sphere_Status_up_Recovery_DataJson{
        public Sphere_Status_up_Recovery_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        public Sphere_Status_up_Recovery_Limit_DataJson limit { get; set; }
        
       
    }

    /// <summary>
    /// Same lower and upper fields as the attack limit but a distinct type, so one cannot be
    /// assigned to the other.
    /// </summary>
    public class Sphere_Status_up_Recovery_Limit_DataJson{
        public Sphere_Status_up_Recovery_Limit_DataJson()
        {
        }
        
        
        public int? lower { get; set; }
        
        public int? upper { get; set; }
        
       
    }

    /// <summary>
    /// Five slots, one per debuff kind, each with its own single-rate class; a null slot means no
    /// value for that kind.
    /// </summary>
    public class Sphere_Debuff_resistance_DataJson{
        public Sphere_Debuff_resistance_DataJson()
        {
        }
        
        
        public Sphere_Debuff_resistance_Poison_DataJson poison { get; set; }
        
        public Sphere_Debuff_resistance_Sealing_DataJson sealing { get; set; }
        
        public Sphere_Debuff_resistance_Injury_DataJson injury { get; set; }
        
        public Sphere_Debuff_resistance_Disease_DataJson disease { get; set; }
        
        public Sphere_Debuff_resistance_Paralysis_DataJson paralysis { get; set; }
        
       
    }

    /// <summary>
    /// The five resistance classes below all have the same shape, one nullable rate, yet each is a
    /// separate type.
    /// </summary>
    public class Sphere_Debuff_resistance_Poison_DataJson{
        public Sphere_Debuff_resistance_Poison_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_resistance_Sealing_DataJson{
        public Sphere_Debuff_resistance_Sealing_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_resistance_Injury_DataJson{
        public Sphere_Debuff_resistance_Injury_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_resistance_Disease_DataJson{
        public Sphere_Debuff_resistance_Disease_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_resistance_Paralysis_DataJson{
        public Sphere_Debuff_resistance_Paralysis_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_DataJson{
        public Sphere_Debuff_DataJson()
        {
        }
        
        
        /// <summary>
        /// turn sits at this level beside the five per-kind slots; only the poison slot carries a
        /// second number.
        /// </summary>
        public int? turn { get; set; }
        
        public Sphere_Debuff_Poison_DataJson poison { get; set; }
        
        public Sphere_Debuff_Sealing_DataJson sealing { get; set; }
        
        public Sphere_Debuff_Injury_DataJson injury { get; set; }
        
        public Sphere_Debuff_Disease_DataJson disease { get; set; }
        
        public Sphere_Debuff_Paralysis_DataJson paralysis { get; set; }
        
       
    }

    public class Sphere_Debuff_Poison_DataJson{
        public Sphere_Debuff_Poison_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        /// <summary>
        /// damage_rate sits beside rate, and each stays null until set, independently of the other.
        /// </summary>
        public int? damage_rate { get; set; }
        
       
    }

    public class Sphere_Debuff_Sealing_DataJson{
        public Sphere_Debuff_Sealing_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_Injury_DataJson{
        public Sphere_Debuff_Injury_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_Disease_DataJson{
        public Sphere_Debuff_Disease_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Debuff_Paralysis_DataJson{
        public Sphere_Debuff_Paralysis_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Recovery_DataJson{
        public Sphere_Recovery_DataJson()
        {
        }
        
        
        /// <summary>
        /// Three separate recovery slots (turn, attacked and piece), each of which can be null.
        /// </summary>
        public Sphere_Recovery_Turn_DataJson turn { get; set; }
        
        public Sphere_Recovery_Attacked_DataJson attacked { get; set; }
        
        public Sphere_Recovery_Piece_DataJson piece { get; set; }
        
       
    }

    public class Sphere_Recovery_Turn_DataJson{
        public Sphere_Recovery_Turn_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Recovery_Attacked_DataJson{
        public Sphere_Recovery_Attacked_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        /// <summary>
        /// Only this recovery slot adds generation_rate.
        /// </summary>
        public int? generation_rate { get; set; }
        
       
    }

    public class Sphere_Recovery_Piece_DataJson{
        public Sphere_Recovery_Piece_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Damage_up_DataJson{
        public Sphere_Damage_up_DataJson()
        {
        }
        
        
        public Sphere_Damage_up_Weakness_element_DataJson weakness_element { get; set; }
        
        public Sphere_Damage_up_Weakness_race_DataJson weakness_race { get; set; }
        
        /// <summary>
        /// Of the three damage-up slots, only combo carries a second number, combo_limit.
        /// </summary>
        public Sphere_Damage_up_Combo_DataJson combo { get; set; }
        
       
    }

    public class Sphere_Damage_up_Weakness_element_DataJson{
        public Sphere_Damage_up_Weakness_element_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Damage_up_Weakness_race_DataJson{
        public Sphere_Damage_up_Weakness_race_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
       
    }

    public class Sphere_Damage_up_Combo_DataJson{
        public Sphere_Damage_up_Combo_DataJson()
        {
        }
        
        
        public int? rate { get; set; }
        
        public int? combo_limit { get; set; }
        
       
    }

    public class Sphere_Damage_reduction_DataJson{
        public Sphere_Damage_reduction_DataJson()
        {
        }
        
        
        /// <summary>
        /// generation_rate is a plain number, while percentage and fixing each break their values
        /// out per colour.
        /// </summary>
        public int? generation_rate { get; set; }
        
        public Sphere_Damage_reduction_Percentage_DataJson percentage { get; set; }
        
        /// <summary>
        /// The @ prefix makes this a verbatim identifier; fixing is not a C# keyword, so the member
        /// name is simply fixing.
        /// </summary>
        public Sphere_Damage_reduction_Fixing_DataJson @fixing { get; set; }
        
       
    }

    /// <summary>
    /// Five nullable colour numbers; the fixing class below has the same fields but is a separate
    /// type.
    /// </summary>
    public class Sphere_Damage_reduction_Percentage_DataJson{
        public Sphere_Damage_reduction_Percentage_DataJson()
        {
        }
        
        
        public int? red { get; set; }
        
        public int? blue { get; set; }
        
        public int? green { get; set; }
        
        public int? yellow { get; set; }
        
        public int? purple { get; set; }
        
       
    }

    public class Sphere_Damage_reduction_Fixing_DataJson{
        public Sphere_Damage_reduction_Fixing_DataJson()
        {
        }
        
        
        public int? red { get; set; }
        
        public int? blue { get; set; }
        
        public int? green { get; set; }
        
        public int? yellow { get; set; }
        
        public int? purple { get; set; }
        
       
    }

    public class Sphere_Skill_DataJson{
        public Sphere_Skill_DataJson()
        {
        }
        
        
        /// <summary>
        /// battle_start and turn are independent nullable numbers.
        /// </summary>
        public int? battle_start { get; set; }
        
        public int? turn { get; set; }
        
       
    }

    public class Sphere_Status_DataJson{
        public Sphere_Status_DataJson()
        {
        }
        
        
        public int? gold_add { get; set; }
        
       
    }
    
    /// <summary>
    /// Group data holds only image metadata: an icon and a main image, each with its own version
    /// number.
    /// </summary>
    public class Sphere_group_DataJson{
        public Sphere_group_DataJson()
        {
        }
        
        
        public Sphere_group_Image_DataJson image { get; set; }
        
       
    }

    public class Sphere_group_Image_DataJson{
        public Sphere_group_Image_DataJson()
        {
        }
        
        
        public Sphere_group_Image_Icon_DataJson icon { get; set; }
        
        public Sphere_group_Image_Main_DataJson main { get; set; }
        
       
    }

    public class Sphere_group_Image_Icon_DataJson{
        public Sphere_group_Image_Icon_DataJson()
        {
        }
        
        
        public int? version { get; set; }
        
       
    }

    /// <summary>
    /// Same single version field as the icon class but a distinct type.
    /// </summary>
    public class Sphere_group_Image_Main_DataJson{
        public Sphere_group_Image_Main_DataJson()
        {
        }
        
        
        public int? version { get; set; }
        
       
    }
}
