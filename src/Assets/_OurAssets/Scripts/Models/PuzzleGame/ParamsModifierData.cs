/*
 * Declares a serializable class with no fields and only a parameterless constructor.
 */
namespace Dorroto.PriveFenClient.PuzzleGame
{
    [System.Serializable]
    public class ParamsModifierData
    {
        public ParamsModifierData() { }
    }
}
