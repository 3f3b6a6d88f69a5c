/*
 * Plays a piece-breaking particle effect tinted by a colour index. Awake hides the back light
 * particle system, and stops it if it is already playing, so nothing shows before PlayAnime is
 * called. PlayAnime gives the back light and the small, medium and large fragment systems the
 * material at the same index in their arrays, then activates and plays the back light.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class BreakPiece : MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem backLightParticle;
        [SerializeField]
        private ParticleSystem smallFragmentParticle;
        [SerializeField]
        private ParticleSystem mediumFragmentParticle;
        [SerializeField]
        private ParticleSystem largeFragmentParticle;
        [SerializeField]
        private ParticleSystem whiteFragmentParticle;

        [SerializeField]
        private Material[] vanishBackLightMaterials;
        [SerializeField]
        private Material[] vanishLargeFragmentMaterials;
        [SerializeField]
        private Material[] vanishMediumFragmentMaterials;
        [SerializeField]
        private Material[] vanishSmallFragmentMaterials;

        private bool isPlayed = false;
        // Use this for initialization
        void Awake()
        {
            this.backLightParticle.gameObject.SetActive(false);
            if(this.backLightParticle.isPlaying)
            {
                this.backLightParticle.Stop();
            }
        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// colorIndex must be a valid index into all four material arrays. They are all read at the
        /// same index, so they must follow the same colour order.
        /// </summary>
        public void PlayAnime(int colorIndex)
        {
            this.backLightParticle.GetComponent<Renderer>().material = vanishBackLightMaterials[colorIndex];
            this.smallFragmentParticle.GetComponent<Renderer>().material = vanishSmallFragmentMaterials[colorIndex];
            this.mediumFragmentParticle.GetComponent<Renderer>().material = vanishMediumFragmentMaterials[colorIndex];
            this.largeFragmentParticle.GetComponent<Renderer>().material = vanishLargeFragmentMaterials[colorIndex];
            this.isPlayed = true;
            this.backLightParticle.gameObject.SetActive(true);
            this.backLightParticle.Play();
        }
    }
}
