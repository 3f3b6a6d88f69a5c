/// <summary>
/// Display options for a sphere icon: its equipped character and four toggles that default to on.
/// </summary>
public class SphereIconInfo {	//情報入れ

	public CharaInfo pawn;

	public bool useFrame = true;
	public bool useEffect = true;
	public bool useChara = true;
	public bool useExplain = true;

}
