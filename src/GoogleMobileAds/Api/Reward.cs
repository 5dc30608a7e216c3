/*
 * Event arguments carrying a reward's type name and numeric amount.
 */
namespace GoogleMobileAds.Api {
  using System;

  public class Reward : EventArgs {
    public string Type { get; set; }
    public double Amount { get; set; }
  }
}
