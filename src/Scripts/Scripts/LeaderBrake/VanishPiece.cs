/*
 * Plays a colour-tinted particle burst when a puzzle piece vanishes. Awake hides and stops the
 * vanish effect. PlayAnime shows it, tints the break particles by piece colour index and starts
 * it. IsPlaying lets callers wait for the vanish effect to finish.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class VanishPiece : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem vanishPieceParticle;
        [SerializeField]
        private ParticleSystem breakParticle;

        private void Awake()
        {
            vanishPieceParticle.gameObject.SetActive(false);
            if (vanishPieceParticle.isPlaying)
            {
                vanishPieceParticle.Stop();
            }
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void PlayAnime(int colorIndex)
        {
            vanishPieceParticle.gameObject.SetActive(true);

            Color tint = GetColor(colorIndex);
            // Only breakParticle's start colour is changed here; vanishPieceParticle keeps its own
            // settings.
            breakParticle.startColor = tint;
            vanishPieceParticle.Play();
        }

        private Color GetColor(int colorIndex)
        {

            Color color = Color.white;
            Color tint = Color.white;
            float whiteTintLevel = UnityEngine.Random.Range(0, 0.6f);

            // The indices follow the order of the piece colour names in
            // EnumUtil.ValueOfPieceColor, from red at 0 to frozen at 9. Any other index stays
            // white.
            switch (colorIndex)
            {
                case 0:
                    color = new Color(1f, 0f, 0f); // red
                    break;
                case 1:
                    color = new Color(0f, 0f, 1f); // blue
                    break;
                case 2:
                    color = new Color(0f, 1f, 0f); // green
                    break;
                case 3:
                    color = new Color(1f, 1f, 0f); // yellow
                    break;
                case 4:
                    color = new Color(0.5f, 0f, 0.5f); // dark purple
                    break;
                case 5:
                    color = new Color(1f, 0f, 1f); // heal
                    break;
                case 6:
                    // A miracle piece gets a new random colour on every call.
                    color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)); // rainbow
                    break;
                case 7: // wall
                    color = new Color(0f, 0f, 0f); // black
                    break;
                case 8: // bomb
                    color = new Color(0f, 0f, 0f); // black
                    break;
                case 9: // frozen
                    color = new Color(0f, 1f, 1f); // blue-green
                    break;
                default:
                    break;
            }

            return color;
        }

        /// <summary>
        /// Check whether the particle is still playing
        /// </summary>
        /// <returns></returns>
        public bool IsPlaying()
        {
            // Only the vanish particle's state is reported, so a caller polling this waits on that
            // system alone.
            return vanishPieceParticle.isPlaying;
        }
    }
}
