/*
 * Tests MeterComparator with two xUnit theories, each on a freshly constructed comparator used
 * directly. One checks that IsConditionTrue returns the expected boolean for each row; the other
 * supplies rows for other value types and passes only if the call throws.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;
using Eldeza.ValueObjectsComparison.Comparators;
using MathsHelper.Units.Length;
using MathsHelper.Units.Prefixes;
using Xunit;

namespace Eldeza.ValueObjectsComparison.Comparators.Tests.Unit.Comparators
{
    public partial class MeterComparatorTests
    {
        /// <summary>
        /// Case rows are supplied by MeterTestCase and are not enumerated at test discovery.
        /// </summary>
        [Theory]
        [MemberData(nameof(MeterTestCase.GetTestCases), DisableDiscoveryEnumeration = true, MemberType = typeof(MeterTestCase))]
        public void IsConditionTrue_ReturnsExpectedValue(MeterTestCase testCase)
        {
            //Arrange
            var sut = new MeterComparator();

            //Act
            var actual = sut.IsConditionTrue(testCase.ComparisonOperator, testCase.LeftOperand, testCase.RightOperand);

            //Assert
            Assert.Equal(testCase.ExpectedOutput, actual);
        }

        [Theory]
        [MemberData(nameof(MeterTestCase.GetAnyTestCaseOtherThanMeter), DisableDiscoveryEnumeration = true, MemberType = typeof(MeterTestCase))]
        public void IsConditionTrue_ComparisonNotForMeter_ThrowsException(MeterTestCase testCase)
        {
            //Arrange
            var sut = new MeterComparator();

            //Act, Assert
            Exception? exception = null;
            try
            {
                // Any exception is caught and kept; its type and message are not checked.
                sut.IsConditionTrue(testCase.ComparisonOperator, testCase.LeftOperand, testCase.RightOperand);
            }
            catch (Exception exp)
            {
                exception = exp;
            }
            finally
            {
                // Runs even when nothing was thrown, so a returned value makes exception null and
                // fails here.
                Assert.NotNull(exception);
            }
        }
    }

}
