/*
 * Describes one sphere selection, either as an id into the master sphere list held by DataManager
 * or as a slot on a character. SphereData and its derived properties look the id up, and they
 * return null or -1 when the list is missing or has no match. Sphere, UserSphere1 and UserSphere2
 * dereference the character and throw if none was set, while IsEmptySphere and the two
 * CheckEquiped methods return defaults instead. StartToEquipSphere and EndToEquipSphere toggle a
 * flag that is only read back through IsEdittingEquipSphere.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

// スフィア情報
public class SphereInfo {

    public enum SlotNum
    {
        None = -1,
        Slot1 = 0,
        Slot2 = 1,
    }

    /// <summary>
    /// Keeps -1 under the parameterless and slot constructors, so SphereData only matches an entry
    /// whose id is -1.
    /// </summary>
    private int allSphereId = -1;

    private SlotNum slotNum = SlotNum.None;

    private CharaInfo userPawn;
    
    private bool isEdittingEquipSphere = false;

    public SphereInfo() {
    }

    public SphereInfo(int? sphereId) {
        // Casting a null sphereId throws InvalidOperationException.
        this.allSphereId = (int)sphereId;
    }

    public SphereInfo(SlotNum slot, CharaInfo info = null) {
        this.slotNum = slot;

        // A null info leaves userPawn unchanged; in SetSphere this keeps the character from an
        // earlier call.
        if (info != null) {
            this.userPawn = info;
        }
    }

    public Game_Sphere_TableJson SphereData {
        get {
            if (DataManager.SphereAllResponse == null || DataManager.SphereAllResponse.SphereList == null) {
                return null;
            }

            // Returns the first entry with a matching id, or null. The name, detail and group
            // properties call this getter again, so each of them searches the list up to twice.
            return DataManager.SphereAllResponse.SphereList.Find (c => c.id == this.allSphereId);
        }
    }
    public string SphereName {
        get {
            if (SphereData == null) {
                return null;
            }
            return SphereData.data.name;
        }
    }

    public string SphereDetail {
        get {
            if (SphereData == null) {
                return null;
            }

            return SphereData.data.detail;
        }
    }

    public int GroupId {
        get {
            if (SphereData == null) {
                return -1;
            }

            return (int)SphereData.group_id;
        }
    }

    public void SetSphere(SlotNum slot, CharaInfo info = null) {
        this.slotNum = slot;

        if (info != null) {
            this.userPawn = info;
        }
    }

    public SlotNum SlotNo {
        get {
            return this.slotNum;
        }
    }

    public UserBox_UserSphere_TableJson Sphere {
        get {
            return this.userPawn.Sphere(this.slotNum);
        }
    }

    public int UserSphere1 {
        get {
            return (int)this.userPawn.UserPawn.sphere1_id;
        }
    }

    public int UserSphere2 {
        get {
            return (int)this.userPawn.UserPawn.sphere2_id;
        }
    }

    /// <summary>
    /// Returns CharaInfo.IsEquipSphere for the current slot as is, and false when no character is
    /// set.
    /// </summary>
    public bool IsEmptySphere() {
        if (this.userPawn == null) {
            return false;
        }

        return this.userPawn.IsEquipSphere (this.slotNum);
    }

    public UserBox_UserSphere_TableJson CheckEquipedSameCategory(UserBox_UserSphere_TableJson json) {
        if (this.userPawn == null) {
            return null;
        }

        // Entries with a negative sphere_id, such as the release placeholder, never match a slot.
        if (json.sphere_id != null && json.sphere_id < 0 ) {
            return null;
        }

        // Checks Slot1 and then Slot2, returning the first equipped slot whose group matches
        // json.id, so Slot1 wins when both match.
        for (var i = 0; i <= 1; i++) {
            var slot = (SlotNum)i;
            if (this.userPawn.IsEquipSphere(slot)) {
                if (this.userPawn.IsSameSphereGroup(slot , (int)json.id) ) {
                    return this.userPawn.Sphere(slot);
                }

            }
        }

        return null;
    }

    /// <summary>
    /// Runs the same search as CheckEquipedSameCategory but returns the slot instead of the record;
    /// the two loops must be kept in step.
    /// </summary>
    public SlotNum CheckEquipedSameCategorySlot(UserBox_UserSphere_TableJson json) {
        if (this.userPawn == null) {
            return SlotNum.None;
        }
        
        if (json.sphere_id != null && json.sphere_id < 0 ) {
            return SlotNum.None;
        }
        
        for (var i = 0; i <= 1; i++) {
            var slot = (SlotNum)i;
            if (this.userPawn.IsEquipSphere(slot)) {
                if (this.userPawn.IsSameSphereGroup(slot , (int)json.id) ) {
                    return slot;
                }
                
            }
        }
        
        return SlotNum.None;
    }

    public bool IsEdittingEquipSphere {
        get {
            return this.isEdittingEquipSphere;
        }
    }

    public void StartToEquipSphere() {
        this.isEdittingEquipSphere = true;
    }

    public void EndToEquipSphere() {
        this.isEdittingEquipSphere = false;
    }

}
