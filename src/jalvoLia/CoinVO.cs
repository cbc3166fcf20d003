/*
 * Per-coin value struct: cost, count, two speeds, item type, probability.
 */
namespace jalvoLia
{
    public struct CoinVO
    {
        public int Cost;
        public int Count;
        public float RotateSpeed;
        public float DisappearSpeed;
        public int ItemType;
        public int Probability;

    }
}
