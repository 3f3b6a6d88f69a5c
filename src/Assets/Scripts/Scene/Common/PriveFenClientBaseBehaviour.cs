/// <summary>
/// シーン・画面の MonoBehaviour の基底 (通信の Procedures に自身を渡す)
/// </summary>
public class PriveFenClientBaseBehaviour : RequestIndicator
{
}
