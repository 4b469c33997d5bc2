/*
 * Checks the lots LotteryBox hands out for fixed random seeds. DrawAll takes lots until the box
 * gives a negative value, and each test then asserts on how many lots there are, which kinds they
 * are, the special kinds 99 and 98, and the order in which they come.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class LotteryBoxTests
{
	static List<int> DrawAll( LotteryBox box )
	{
		List<int> lots = new List<int>();
		// The loop stops at the first negative lot, and the assert after it checks that an empty
		// box keeps giving a negative value when asked again.
		for( int lot = box.DrawLots(); lot >= 0; lot = box.DrawLots() ) lots.Add( lot );
		Assert.True( box.DrawLots() < 0 );
		return lots;
	}

	[Fact]
	public void EveryKindComesInPairsBelowKindCount()
	{
		// With 18 as the count, this gives 36 lots, so each unit of that count is one pair, and
		// every kind must appear an even number of times. The second box, built with 0, gives no
		// lots at all, even with the flag and final argument that add special lots.
		List<int> lots = DrawAll( new LotteryBox( new System.Random( 1 ), 18, 8, false, false, board.PhotoLayout.Layout6x6, 0 ) );
		Assert.Equal( 36, lots.Count );
		Assert.All( lots, k => Assert.InRange( k, 0, 7 ) );
		Assert.All( lots.GroupBy( k => k ), g => Assert.True( g.Count() % 2 == 0 ) );
		Assert.Empty( DrawAll( new LotteryBox( new System.Random( 1 ), 0, 6, true, false, board.PhotoLayout.Layout4x5, 3 ) ) );
	}

	[Fact]
	public void FeverAndTimePairsAreOffered()
	{
		// Ten pairs give 20 lots. Two of them are lots of kind 99 and two are of kind 98, so the
		// special kinds use up two of the ten pairs and leave 16 ordinary lots.
		List<int> lots = DrawAll( new LotteryBox( new System.Random( 2 ), 10, 6, true, false, board.PhotoLayout.Layout4x5, 3 ) );
		Assert.Equal( 2, lots.Count( k => k == 99 ) );
		Assert.Equal( 2, lots.Count( k => k == 98 ) );
		Assert.Equal( 16, lots.Count( k => k < 6 ) );

		lots = DrawAll( new LotteryBox( new System.Random( 2 ), 10, 6, false, false, board.PhotoLayout.Layout4x5, 2 ) );
		Assert.DoesNotContain( 98, lots );
		Assert.DoesNotContain( 99, lots );
	}

	[Fact]
	public void ForwardLayoutDealsAColumnOfOneKind()
	{
		List<int> lots = DrawAll( new LotteryBox( new System.Random( 3 ), 18, 10, false, true, board.PhotoLayout.Layout6x6, 0 ) );
		// With the layout flag set, each run of lots the length of a column holds only one kind.
		// On 6x6 these are six runs of 6 lots, and on 4x5 they are five runs of 4 lots.
		for( int column = 0; column < 6; column++ ) Assert.Single( lots.Skip( column * 6 ).Take( 6 ).Distinct() );

		lots = DrawAll( new LotteryBox( new System.Random( 3 ), 10, 6, false, true, board.PhotoLayout.Layout4x5, 0 ) );
		for( int column = 0; column < 5; column++ ) Assert.Single( lots.Skip( column * 4 ).Take( 4 ).Distinct() );
	}
}
