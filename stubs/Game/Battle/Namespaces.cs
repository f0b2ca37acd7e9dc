// Stand-in for the game's battle engine (not the real engine): namespaces of its view, effect,
// ability and data-flow parts that skill files import without using a type from them.
namespace Wizard.Battle.View.Animator { }
namespace Wizard.Battle.View.Effect { }
namespace Wizard.Battle.View.Ui { }
namespace Wizard.Battle.Ability { }
namespace Wizard.Multi.Dataflow { }
namespace Wizard.Battle.MessagePack { }
namespace Wizard.Battle.Touch { }
namespace Wizard.Battle.Endless { }
namespace Wizard.Dialog.Info { }
namespace VFX { }
namespace BT { }
namespace Holoville.HOTween { }
