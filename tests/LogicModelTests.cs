/*
 * Checks BinaryVector arithmetic over bits and BinaryModel, which applies operation vectors to a
 * state and keeps a record of applied operations reduced through loop vectors. V turns a string of
 * '0' and '1' into a vector with the first character at index zero, and both test classes build
 * their vectors with it. Sum works as XOR and product as AND, with the result taking the longer
 * size. The model tests trace small systems whose loops sum to zero to show how the record and the
 * maximal combination are derived.
 */
using System;
using System.Linq;
using LogicModel;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BinaryVectorTests
    {
        internal static BinaryVector V(string bits)
        {
            // Any character other than '1' becomes a zero component.
            return new BinaryVector(bits.Select(c => c == '1' ? BVComponent.one : BVComponent.zero));
        }

        [Fact]
        public void SumIsXorWithTheLargerSize()
        {
            // Worked: 101 is taken as 10100, and 10100 XOR 11001 gives 01101, which has three set
            // components.
            BinaryVector sum = V("101") + V("11001");

            Assert.Equal("(01101)", sum.ToString());
            Assert.Equal(3, sum.power);
            Assert.True((V("101") + V("101")).isZero);
        }

        [Fact]
        public void ProductIsAnd()
        {
            // Worked: 10100 AND 11001 gives 10000, one set component.
            BinaryVector product = V("101") * V("11001");

            Assert.Equal("(10000)", product.ToString());
            Assert.Equal(1, product.power);
        }

        [Fact]
        public void PowerCountsSetComponents()
        {
            // 10110111 has six ones.
            Assert.Equal(6, V("10110111").power);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(BinaryVector.MaxSize + 1)]
        public void SizeOutsideOneTo32Throws(int size)
        {
            // Both the constructor and the ZeroVector factory reject a size of zero and a size one
            // past MaxSize.
            Assert.Throws<ArgumentOutOfRangeException>(() => new BinaryVector(Enumerable.Repeat(BVComponent.one, size)));
            Assert.Throws<ArgumentOutOfRangeException>(() => BinaryVector.ZeroVector(size));
        }

        [Fact]
        public void OneVectorOfMaxSizeIsAllOnes()
        {
            BinaryVector ones = BinaryVector.OneVector(BinaryVector.MaxSize);

            Assert.Equal(BinaryVector.MaxSize, ones.power);
            Assert.True(ones == new BinaryVector(Enumerable.Repeat(BVComponent.one, BinaryVector.MaxSize)));
            Assert.Equal("(" + new string('1', BinaryVector.MaxSize) + ")", ones.ToString());
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(4)]
        public void OneComponentVectorPositionOutOfRangeThrows(int position)
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => BinaryVector.OneComponentVector(4, position));
        }

        [Fact]
        public void ToStringListsComponentsFromIndexZeroInParentheses()
        {
            Assert.Equal("(0100)", BinaryVector.OneComponentVector(4, 1).ToString());
        }

        [Fact]
        public void EqualityComparesBitsNotSize()
        {
            // A zero vector of size 3 equals one of size 5, and 10 equals 100, so trailing zeros
            // do not affect equality.
            Assert.True(BinaryVector.ZeroVector(3) == BinaryVector.ZeroVector(5));
            Assert.True(V("10").Equals(V("100")));
            Assert.True(V("10") != V("01"));
        }
    }

    public class BinaryModelTests
    {
        // op0 + op1 + op2 + op3 = 0, so "1111" is a loop.
        static readonly string[] FourLoopOps = { "1100", "0110", "0011", "1001" };

        /// <summary>
        /// Each call gets a fresh DefaultLoopMaximizer; passing no loop strings gives the model an
        /// empty loop list.
        /// </summary>
        static BinaryModel Model(string[] operations, params string[] loops)
        {
            return new BinaryModel(operations.Select(BinaryVectorTests.V), loops.Select(BinaryVectorTests.V), Maximizer());
        }

        static DefaultLoopMaximizer Maximizer()
        {
            return ScriptableObject.CreateInstance<DefaultLoopMaximizer>();
        }

        [Fact]
        public void OperationsMustBeSquare()
        {
            // Two operations of size three fail because the number of operations must match the
            // vector size.
            Assert.Throws<ArgumentException>(() => Model(new[] { "100", "010" }));
        }

        [Fact]
        public void OperationMustFlipItsOwnComponent()
        {
            // The second operation, 10, has a zero at its own index 1, so it is rejected.
            Assert.Throws<ArgumentException>(() => Model(new[] { "10", "10" }));
        }

        [Theory]
        [InlineData("111")]
        [InlineData("1110")]
        public void LoopOfWrongSizeOrNonZeroSumThrows(string loop)
        {
            // "111" has the wrong size; "1110" adds up to 1100 ^ 0110 ^ 0011 = 1001, not zero, so
            // it is no loop.
            Assert.Throws<ArgumentException>(() => Model(FourLoopOps, loop));
        }

        [Fact]
        public void ApplyOperationAddsItToState()
        {
            BinaryModel model = Model(FourLoopOps, "1111");

            model.ApplyOperation(0);
            model.ApplyOperation(1);

            // State is 1100 XOR 0110 = 1010; the record marks operations 0 and 1 as applied.
            Assert.Equal("(1010)", model.stateVector.ToString());
            Assert.Equal("(1100)", model.operationsStateVector.ToString());
        }

        [Fact]
        public void OperationsRecordIsShortenedThroughLoopsRestartingFromFirst()
        {
            // op0 + op1 = 0 and op1 + op2 + op3 = 0: record 1011 -> 1100 (second loop) -> 0000 (first).
            BinaryModel model = Model(new[] { "1100", "1100", "1011", "0111" }, "1100", "0111");

            // The state becomes 1100 ^ 1011 ^ 0111 = 0000 after these three operations.
            model.ApplyOperation(0);
            model.ApplyOperation(2);
            model.ApplyOperation(3);

            Assert.True(model.stateVector.isZero);
            Assert.Equal("(0000)", model.operationsStateVector.ToString());
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(4)]
        public void ApplyOperationOutOfRangeThrows(int num)
        {
            BinaryModel model = Model(FourLoopOps, "1111");

            // Indices -1 and 4 fall outside the four operations.
            Assert.Throws<ArgumentOutOfRangeException>(() => model.ApplyOperation(num));
        }

        [Fact]
        public void WithoutLoopsComplexityIsSize()
        {
            BinaryModel model = Model(new[] { "100", "010", "001" });

            // With no loops every operation stays in the maximal combination, so complexity equals
            // its three set components.
            Assert.Equal("(111)", model.maxCombination.ToString());
            Assert.Equal(3, model.complexity);
        }

        [Fact]
        public void LoopKeepsHalfOfItsOperationsInMaxCombination()
        {
            BinaryModel model = Model(FourLoopOps, "1111");

            // The loop 1111 spans all four operations; keeping two of them gives 1100 and a
            // complexity of 2.
            Assert.Equal("(1100)", model.maxCombination.ToString());
            Assert.Equal(2, model.complexity);
        }

        [Fact]
        public void MaximizerKeepsVectorCoveringLessThanHalfOfLoop()
        {
            // 1000 covers one of the four loop components, fewer than half, so the maximizer
            // returns it unchanged.
            Assert.Equal("(1000)", Maximizer().MaximizeVector(BinaryVectorTests.V("1000"), BinaryVectorTests.V("1111")).ToString());
        }
    }
}
