/*
 * Holds the model of one application being sized: its use cases and entities, plus a name,
 * description, elapsed time and IFPUG and COSMIC size figures. Use cases come from UseCaseManager,
 * and a WorkWith pattern expands into four linked use cases; entities are named by Numerator when
 * no name is given. Deleting a screen or panel is passed on to every use case. The use case,
 * screen and panel tree is walked both to find an element's ancestry and to gather the controls
 * that join use cases and entities in the IFPUG conversion, while COSMIC conversion is handed to
 * CosmicConverter.
 */
using Asistente.Model.General;
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Asistente.Managers;
using System.Windows;
using Asistente.Model.IFPUG;
using Asistente.Model.COSMIC;

namespace Asistente.Model.Representation{
	public class Application : DependencyObject, IElement {
		private string name;

		public string Name {
			get { return name; }
			set { name = value; }
		}

		private string description;

		public string Description {
			get { return description; }
			set { description = value; }
		}
		
		private int hours;

		public int Hours {
			get { return hours; }
			set { hours = value; }
		}
		
		private int minutes;

		public int Minutes {
			get { return minutes; }
			set { minutes = value; }
		}


		
		private int seconds;

		public int Seconds {
			get { return seconds; }
			set { seconds = value; }
		}

		private int ifpugSize;

		public int IfpugSize {
			get { return ifpugSize; }
			set { ifpugSize = value; }
		}

		private int cosmicSize;

		public int CosmicSize {
			get { return cosmicSize; }
			set { cosmicSize = value; }
		}

		private Collection<UseCase> useCases;

		public Collection<UseCase> UseCases {
			get { return useCases; }
			set { useCases = value; }
		}
		
		private Collection<Entity> entities;

		public Collection<Entity> Entities {
			get { return entities; }
			set { entities = value; }
		}
		


		public Application() {
			useCases = new Collection<UseCase>(); 
			entities = new Collection<Entity>();
			// The name is generated by Numerator from the runtime type, and Description starts as
			// the same text.
			this.Name = Numerator.Instance.GetName(this.GetType());
			this.Description = Name;
			this.Hours = 0;
			this.Minutes = 0;
			this.Seconds = 0;
		}

		/// <summary>
		/// Parts are not zero-padded, so 1 hour, 5 minutes and 3 seconds gives "1:5:3".
		/// </summary>
		internal string GetTime() {
			return this.Hours + ":" + this.Minutes + ":" + this.Seconds;
		}

		internal void DeleteEntity(Entity entity) {
			this.Entities.Remove(entity);
		}

		/// <summary>
		/// Removing a use case that is not in the list leaves the list unchanged.
		/// </summary>
		public void DeleteUseCase(UseCase useCase) {
			if (this.useCases.Contains(useCase))
				this.useCases.Remove(useCase);
		}

		/// <summary>
		/// The application only forwards the call, and each use case handles whether it holds the
		/// screen.
		/// </summary>
		public void DeleteScreen(Screen screen) {
			foreach (UseCase useCase in this.UseCases) {
				useCase.DeleteScreen(screen);
			}
		}

		public void DeletePanel(Panel panel) {
			foreach (UseCase useCase in this.UseCases) {
				useCase.DeletePanel(panel);
			}
		}

		public void AddUseCase(UseCase useCase) {
			this.UseCases.Add(useCase);
		}

		public UseCase NewUseCase(UseCasePattern pattern, 
			Entity master = null, Entity detail = null, 
			UseCaseComplexity complexity = UseCaseComplexity.Simple,
			UseCaseCardinality cardinality = UseCaseCardinality.One,
			UseCaseLayout layout = UseCaseLayout.OnePanel) {
			// WorkWith yields four use cases: itself plus New, LogicDelete and Update. All share
			// the same master, detail, complexity, cardinality and layout, and all four are added.
			// The last three become actions of the first, and only the first is returned.
			if (pattern == UseCasePattern.WorkWith) {
				UseCase originalUseCase = UseCaseManager.Instance.NewUseCase(pattern, master, detail, complexity, cardinality, layout);
				this.UseCases.Add(originalUseCase);
				UseCase newUseCase = UseCaseManager.Instance.NewUseCase(UseCasePattern.New, master, detail, complexity, cardinality, layout);
				this.UseCases.Add(newUseCase);
				UseCase deleteLogicUseCase = UseCaseManager.Instance.NewUseCase(UseCasePattern.LogicDelete, master, detail, complexity, cardinality, layout);
				this.UseCases.Add(deleteLogicUseCase);
				UseCase updateUseCase = UseCaseManager.Instance.NewUseCase(UseCasePattern.Update, master, detail, complexity, cardinality, layout);
				this.UseCases.Add(updateUseCase);
				originalUseCase.NewAction(newUseCase);
				originalUseCase.NewAction(deleteLogicUseCase);
				originalUseCase.NewAction(updateUseCase);
				return originalUseCase;
			} else {
				UseCase newUseCase = UseCaseManager.Instance.NewUseCase(pattern, master, detail, complexity, cardinality, layout);
				this.UseCases.Add(newUseCase);
				return newUseCase;
			}
		}

		/// <summary>
		/// A null name gets a generated one, and any other value, including an empty string, is
		/// used as given.
		/// </summary>
		public Entity NewEntity(string name = null) {
			Entity newEntity = new Entity();
			if (name == null) {
				name = newEntity.Name = Numerator.Instance.GetName(newEntity.GetType());
			}
			newEntity.Name = name;
			this.Entities.Add(newEntity);
			
			return newEntity;
		}

		public void ChangeUseCasePattern(UseCase useCase, UseCasePattern useCasePattern) {
			useCase.Pattern = useCasePattern;
		}

		/// <summary>
		/// The clone is appended and the original stays in the list, so the list grows by one.
		/// </summary>
		public void CloneUseCase(UseCase useCase) {
			this.UseCases.Add(useCase.Clone());
		}

		/// <summary>
		/// Climbs from target through GetParent and then reverses, so the list runs from the root
		/// down. A panel inside a screen of a use case gives [useCase, screen, panel], and an
		/// element with no parent found gives only itself.
		/// </summary>
		public List<Element> getHierarchicalHigherData(Element target) {			
			List<Element> sequence = new List<Element>();

			while (target != null) {
				sequence.Add(target);
				target = GetParent(target);
			}

			sequence.Reverse();

			return sequence;
		}

		private Element GetParent(Element target) {
			// Screens and panels of any kind get a parent. The first match wins, and only screens'
			// own Panels are searched.
			if (target.GetType().Equals(typeof(Screen))) {
				foreach (UseCase useCase in this.useCases) {
					foreach (Screen screen in useCase.Screens) {
						if (screen.Equals(target as Screen)) {
							return useCase;
						}
					}
				}
			} else if (typeof(Panel).IsAssignableFrom(target.GetType())) {
				foreach (UseCase useCase in this.useCases) {
					foreach (Screen screen in useCase.Screens) {
						foreach (Panel panel in screen.Panels) {
							if (panel.Equals(target as Panel)) {
								return screen;
							}
						}
					}
				}
			}
			// Any other type, or a screen or panel not found, yields null, which ends the upward
			// walk in getHierarchicalHigherData.
			return null;
		}

		/// <summary>
		/// Use cases, then entities, then the selected controls each write into the same model,
		/// whose App points back to this application.
		/// </summary>
		public IMeasurable ConvertToIfpugModel() {
			IfpugModel model = new IfpugModel();
			model.App = this;

			foreach (UseCase uc in UseCases) {
				uc.ConvertToIfpugModel(model);
			}

			foreach (Entity ent in Entities) {
				ent.ConvertToIfpugModel(model);
			}

			// Only autocomplete and drop-down chooser controls contribute here.
			foreach (Control control in GetControlsGenerateTransactionalFunctions()) {
				control.ConvertToIfpugModel(model);
			}

			return model;
		}

		/// <summary>
		/// Searches three places under each screen: its own panels, each master-detail's master
		/// panel, and that master-detail's detail panels. No check is made for a control already in
		/// the list.
		/// </summary>
		private IEnumerable<Control> GetControlsGenerateTransactionalFunctions() {
			List<Control> controlList = new List<Control>();
			foreach (UseCase uc in UseCases) {
				foreach (Screen screen in uc.Screens) {
					foreach (Panel panel in screen.Panels) {
						foreach (Control control in panel.Controls) {
							if (control.ControlPattern == ControlPattern.Autocomplete ||
								control.ControlPattern == ControlPattern.DropDownChooser){
								controlList.Add(control);
							}
						}
					}
					foreach (MasterDetail md in screen.MasterDetails) {
						// A master-detail may lack a master, and its details are still searched.
						if (md.Master != null) {
							foreach (Control control in md.Master.Controls) {
								if (control.ControlPattern == ControlPattern.Autocomplete ||
									control.ControlPattern == ControlPattern.DropDownChooser) {
									controlList.Add(control);
								}
							}
						}
						
						foreach (EditablePanel panel in md.Details) {
							foreach (Control control in panel.Controls) {
								if (control.ControlPattern == ControlPattern.Autocomplete ||
									control.ControlPattern == ControlPattern.DropDownChooser) {
									controlList.Add(control);
								}
							}
						}
					}
				}
			}
			return controlList;
		}

		/// <summary>
		/// COSMIC conversion is done entirely by the CosmicConverter singleton.
		/// </summary>
		public IMeasurable ConvertToCosmicModel() {
			return CosmicConverter.Instance.Convert(this);
		}

	}
}
