/*
 * Names the two possible outcomes of a coin toss.
 */
namespace Telvatra.Utilities.Scripts.Algorithms.Randomization
{
    public enum CoinTossResult { Heads, Tails }
}
