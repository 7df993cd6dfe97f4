/// <summary>
/// Mana colours. The value indexes the six-slot mana and cost arrays, in the order of
/// Block.BlockType's first six: bone, heart (the zero slot of costs), poop, booger, tooth, pee.
/// </summary>
public enum ManaType
{
	Bone = 0,
	Heart = 1,
	Poop = 2,
	Booger = 3,
	Tooth = 4,
	Pee = 5
}
