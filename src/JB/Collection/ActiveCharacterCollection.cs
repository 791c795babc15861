/*
 * Character dictionary type that adds only the active-collection interface to CharacterCollection.
 */
using WelraVia.JB;
using Newtonsoft.Json;

namespace WelraVia.JB.Collection
{
	public class ActiveCharacterCollection : CharacterCollection, IActiveCharacterCollection
	{

	}
}
