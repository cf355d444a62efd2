/*
 * Describes what a Kutil action produced: its result kind, untyped data, the producing action and
 * a settable name.
 */
using System;
using dalviLio.Internal.Model.Kutil.Akce;

namespace dalviLio.Internal.Interfaces
{
    public interface IKutilVysledek
    {
        dalviLio.Internal.Model.Kutil.Kutil.TypVysledku Typ { get; }
        Object Data { get; }
        AKutilAkce Akce { get; }
        String Nazev { get; set; }
    }
}
