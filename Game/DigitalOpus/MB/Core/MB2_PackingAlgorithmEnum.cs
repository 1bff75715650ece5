/*
 * Lists the two texture packing algorithms as integer-backed enum values.
 */
namespace DigitalOpus.MB.Core
{

	public enum MB2_PackingAlgorithmEnum
	{
        UnitysPackTextures,
		MeshBakerTexturePacker   
	}

}
