/*
 * Serializable eCPM traffic-group configuration: levels, start eCPM values, up and down layers,
 * and step times. Each inner list sits in its own class so lists of lists can serialize.
 */
using UnityEngine;
using System.Collections.Generic;

[System.SerializableAttribute]
public class EcpmGroupBean
{
	public List<Level> levels;
	public List<int> start_ecpm;
	public List<UpLayer> up_layers;
	public List<int> down_layer;
	public List<StepTime> step_times;
}

[System.SerializableAttribute]
public class Level
{
	public List<int> level;
}

[System.SerializableAttribute]
public class UpLayer
{
	public List<Layer> up_layer;
}

[System.SerializableAttribute]
public class Layer
{
	public List<int> layer;
}

[System.SerializableAttribute]
public class StepTime
{
	public List<int> step_time;
}
