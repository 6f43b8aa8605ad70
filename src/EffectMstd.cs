/*
 * Top-level JSON shape of the effect table: name, version and a list of effect records.
 */
using System.Collections.Generic;

public class EffectMstd {
	public string name;
	public string version;
	public List<EffectData> data;
}
