/*
 * Allows use of a component only when the caller's assembly name hashes by MD5 to one of a fixed
 * list of digests, and throws otherwise.
 */
using System;
using dalviLio.General;


namespace dalviLio.Internal
{
  /// <summary>
  /// Třída implementuje metodu pro kontrolu neoprávnéného použití některých komponent 
  /// (časově náročné, nutnost o tom vědět).
  /// </summary>
  internal static class Security
  {
    /// <summary>
    /// Hex MD5 digests of permitted assembly names; they are lowercased before comparing, so their
    /// letter case does not matter.
    /// </summary>
    private static String[] hash = {
      "0236507be61ed3568a0a072024fb0b23",
      "644e28a7d0ee6fa5131fdb7cf63726ab",
      "56366821b639c5236a6f9ab107441004",
      "933e1752e8c1c9d7d31ed1cd6c6dd14c",
      "b5ba6253e918677735cbe1f3d81373de",
      "a45da96d0bf6575970f2d27af22be28a",
      "00671e25f4240b902678fa1c4804b534",
      "f30bebcaf958ab29e913fe604a59b902",
      "039f592130e6b9909dbb1902c7630d1a",
      "d4dc3bb59d4b7343adc6f06270c7b956",
      "550d3d5b2caa008450650abc1a944ffe",
      "d0a45b7badb7c807ccb04ff675b925df"
    };

    internal static void Test(String assemblyName)
    {
      // Only the hex digest is lowercased, not the name, so the name's own case still changes the
      // result.
      String test = Cryptography.GetMd5Hash(assemblyName).ToLower();

      foreach (var h in hash)
      {
        if (h.ToLower().Equals(test))
        {
          return;
        }
      }
      // Reached only when no entry matched; the message shows the rejected name.
      throw new InvalidOperationException("Neoprávněné použití této komponenty! (" + assemblyName + ")");
    }
  }
}
