/*
 * Subclass of SpellElement with no members of its own.
 */
using UnityEngine;

public class SpecialSpell : SpellElement {
}
