using UnityEngine;

/// <summary>
/// 通信 (Procedures / BatchProcedures) を呼ぶ画面の基底
/// </summary>
public class RequestIndicator : MonoBehaviour
{
}
