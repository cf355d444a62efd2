/*
 * Describes a named, categorized query tied to a Plocha, with a read-only owner and a settable
 * creation time.
 */
using System;
using dalviLio.Internal.Model;

namespace dalviLio.Internal.Interfaces
{
    public interface IDotaz
    {
        Plocha Plocha { get; }
        String Nazev { get; set; }
        String Kategorie { get; set; }
        String Majitel{ get; }
        DateTime Vytvoreno { get; set; }
    }
}
