/*
 * Single-entity Entitas Ui component storing a hero's name, info text and info image path.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy {

	[SingleEntity]
	[Ui]
	public class HeroInfoComponent : IComponent {
		public string heroName;
		public string heroInfo;
		public string heroInfoImagePath;
	}
}
