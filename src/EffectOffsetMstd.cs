/// <summary>
/// Top-level JSON shape of the effect offset table, holding the rows as an array.
/// </summary>
public class EffectOffsetMstd {
	public string	name;
	public string	version;
	public EffectOffset[]	data;
}
