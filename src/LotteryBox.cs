using System.Collections.Generic;

/// <summary>
/// The lots for one deal of photos: pairCount pairs, two lots of one kind each, so every photo has
/// a partner. Normal kinds are drawn from 0..kindCnt-1. With feverPhoto, one pair is the fever
/// photo (99); once allClearFailedCount has reached 3 refills without a clear, one pair is the time
/// photo (98). With forwardLayout the lots come out unshuffled in the order board fills an empty
/// board, bottom to top and column after column, each column of one kind, its height taken from
/// layout (4 for Layout4x5, 6 for Layout6x6); otherwise they come out shuffled.
/// </summary>
public class LotteryBox
{
	private List<int> m_lots = new List<int>();
	private int m_next = 0;

	public LotteryBox( System.Random rnd, int pairCount, int kindCnt, bool feverPhoto, bool forwardLayout, board.PhotoLayout layout, int allClearFailedCount )
	{
		int columnPairs = ( layout == board.PhotoLayout.Layout6x6 ) ? 3 : 2;
		int kind = 0;
		for( int i = 0; i < pairCount; i++ ) {
			if( !forwardLayout || i % columnPairs == 0 ) {
				kind = rnd.Next( kindCnt );
			}
			m_lots.Add( kind );
			m_lots.Add( kind );
		}

		// The special pairs take the place of the first normal pairs.
		int special = 0;
		if( feverPhoto && special < m_lots.Count ) {
			m_lots[special] = m_lots[special + 1] = 99;
			special += 2;
		}
		if( allClearFailedCount >= 3 && special < m_lots.Count ) {
			m_lots[special] = m_lots[special + 1] = 98;
		}

		if( !forwardLayout ) {
			for( int i = m_lots.Count - 1; i > 0; i-- ) {
				int j = rnd.Next( i + 1 );
				int wk = m_lots[i];
				m_lots[i] = m_lots[j];
				m_lots[j] = wk;
			}
		}
	}

	/// <summary>
	/// The next lot, or -1 once the box is empty.
	/// </summary>
	public int DrawLots()
	{
		if( m_next >= m_lots.Count ) {
			return -1;
		}
		return m_lots[m_next++];
	}
}
