/*
 * Keeps the equipment property names from the EquipPropertyDefine CSV in one shared instance,
 * where a name's position in the array is its index. Init loads the table once through
 * CsvHelper.ParseCSV with OnResourceLoaded as callback. getEquipPropertyIndex then maps a name to
 * its position, and getEquipPropertyName maps a position back.
 */
using CSVHelper;
public class EquipPropertyDefine
{
	public static readonly EquipPropertyDefine Instance = new EquipPropertyDefine();

	void   OnResourceLoaded(System.Collections.Generic.List<CsvRow> rows)
	{
		// The first counted row is skipped and at most Count - 2 names are kept; for example, 5
		// rows give m_nLine = 3 and names from the second, third and fourth non-empty rows.
		m_nLine = rows.Count - 2;
		int i = 0;
		if ( m_nLine <=  0 )
		{
			// With fewer than three rows nothing is stored and m_DataHandler stays null, so the
			// next Init call loads again.
			return;
		}
		
		m_DataHandler = new string[m_nLine];	
		foreach ( CsvRow row in rows )
		{
			string[] cfgline = row.ToArray();
			if ( cfgline.Length == 0 )
			{
				continue;
			}
			if ( i >= (m_nLine+1) )
			{
				break;
			}
			if ( i >= 1 )
			{
                // The name is the second cell; the first cell is not read.
                m_DataHandler[i - 1] = cfgline[1];
			}
			i++;
		}
	}
	
	public void Init()
	{
		if ( m_DataHandler != null )
		{
			return;
		}
		System.Collections.Generic.List<CsvRow> rows = CsvHelper.ParseCSV("EquipPropertyDefine", OnResourceLoaded, false);
	}

	private string[] m_DataHandler;
	private int m_nLine;

	public int getEquipPropertyIndex( string propertyName  )
	{
		for ( int i = 0; i < m_nLine; i++ )
		{
			if ( m_DataHandler[i].CompareTo( propertyName ) == 0 )
			{
				return i;
			}
		}
		// Reached when no name matches, including before any load, since m_nLine is then 0.
		UTools.__LogInfo( "Create ExAttr failed!  " + propertyName );
		return -1;
	}
	public string getEquipPropertyName( int nIndex)
	{
		// There is no range check: an index outside 0 to m_nLine - 1 throws, as does any index
		// before the table is loaded.
		return m_DataHandler[nIndex];
	}
}
