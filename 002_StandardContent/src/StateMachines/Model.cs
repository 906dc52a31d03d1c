/*
 * Plain data classes that XmlSerializer maps onto a state machine XML document. The root element
 * carries a name and repeated Actor, Parameter, PostureManifest, State and Connection children,
 * and each kind is read into its own list. The child types hold only attributes, except posture
 * manifests, which nest Support elements. None of the classes has any behaviour.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace StandardContent.StateMachines;

public class StateMachine
{
	[XmlAttribute("name")]
	public string Name { get; set; }

	/// <summary>
	/// XmlElement on a list binds repeated Actor elements directly under the root, with no wrapping
	/// element; the list is created up front, so the serializer can add to it through the getter
	/// alone.
	/// </summary>
	[XmlElement("Actor")]
	public List<StateMachineActor> Actors { get; } = [];

	[XmlElement("Parameter")]
	public List<StateMachineParameter> Parameters { get; } = [];

	[XmlElement("PostureManifest")]
	public List<StateMachinePostureManifest> PostureManifests { get; } = [];

	[XmlElement("State")]
	public List<StateMachineState> States { get; } = [];

	[XmlElement("Connection")]
	public List<StateMachineConnection> Connections { get; } = [];
}

public class StateMachineActor
{
	[XmlAttribute("name")]
	public string Name { get; set; }

	[XmlAttribute("type")]
	public string Type { get; set; }

	/// <summary>
	/// A bool attribute that is missing from the XML keeps the default false.
	/// </summary>
	[XmlAttribute("master")]
	public bool Master { get; set; }

	[XmlAttribute("virtual")]
	public bool Virtual { get; set; }
}

/// <summary>
/// From and To are plain strings and nothing here checks them against the State names.
/// </summary>
public class StateMachineConnection
{
	[XmlAttribute("from")]
	public string From { get; set; }

	[XmlAttribute("to")]
	public string To { get; set; }
}

public class StateMachineParameter
{
	[XmlAttribute("name")]
	public string Name { get; set; }

	[XmlAttribute("type")]
	public string Type { get; set; }

	[XmlAttribute("labels")]
	public bool Labels { get; set; }

	[XmlAttribute("default")]
	public string Default { get; set; }
}

public class StateMachinePostureManifest
{
	/// <summary>
	/// The actors list is kept as one raw string; it is not split here.
	/// </summary>
	[XmlAttribute("actors")]
	public string Actors { get; set; }

	/// <summary>
	/// Unlike the root's lists this one has a setter and no initializer, so an instance built in
	/// code has null here until it is assigned.
	/// </summary>
	[XmlElement("Support")]
	public List<StateMachineSupport> Supports { get; set; }
}

public class StateMachineState
{
	[XmlAttribute("skippable")]
	public bool Skippable { get; set; }

	/// <summary>
	/// The property is named Interrupt but is bound to the interrupt_this attribute.
	/// </summary>
	[XmlAttribute("interrupt_this")]
	public bool Interrupt { get; set; }

	[XmlAttribute("name")]
	public string Name { get; set; }

	[XmlAttribute("focus")]
	public string Focus { get; set; }

	[XmlAttribute("facialoverlays")]
	public bool FacialOverlays { get; set; }
}

public class StateMachineSupport
{
	[XmlAttribute("family")]
	public string Family { get; set; }

	[XmlAttribute("compatibility")]
	public string Compatibility { get; set; }

	[XmlAttribute("carry_left")]
	public string CarryLeft { get; set; }

	[XmlAttribute("carry_right")]
	public string CarryRight { get; set; }

	[XmlAttribute("surface")]
	public string Surface { get; set; }
}
