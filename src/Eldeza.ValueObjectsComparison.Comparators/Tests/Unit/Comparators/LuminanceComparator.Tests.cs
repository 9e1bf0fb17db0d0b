/*
 * Checks LuminanceComparator with two xUnit theories over case rows: one compares each boolean
 * result with the expected output, the other passes rows meant for other value types and requires
 * an exception. Each case gets its own comparator, created without the call logger.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;
using Eldeza.ValueObjectsComparison.Comparators;
using MathsHelper.Units.Photometry;
using MathsHelper.Units.Prefixes;
using Xunit;

namespace Eldeza.ValueObjectsComparison.Comparators.Tests.Unit.Comparators
{
    public partial class LuminanceComparatorTests
    {
        /// <summary>
        /// Rows come from the named member of LuminanceTestCase; with discovery enumeration
        /// disabled they are built only at run time.
        /// </summary>
        [Theory]
        [MemberData(nameof(LuminanceTestCase.GetTestCases), DisableDiscoveryEnumeration = true, MemberType = typeof(LuminanceTestCase))]
        public void IsConditionTrue_ReturnsExpectedValue(LuminanceTestCase testCase)
        {
            //Arrange
            var sut = new LuminanceComparator();

            //Act
            var actual = sut.IsConditionTrue(testCase.ComparisonOperator, testCase.LeftOperand, testCase.RightOperand);

            //Assert
            Assert.Equal(testCase.ExpectedOutput, actual);
        }

        [Theory]
        [MemberData(nameof(LuminanceTestCase.GetAnyTestCaseOtherThanLuminance), DisableDiscoveryEnumeration = true, MemberType = typeof(LuminanceTestCase))]
        public void IsConditionTrue_ComparisonNotForLuminance_ThrowsException(LuminanceTestCase testCase)
        {
            //Arrange
            var sut = new LuminanceComparator();

            //Act, Assert
            Exception? exception = null;
            // Any exception type is accepted, so a failure for an unrelated reason still passes
            // this theory.
            try
            {
                sut.IsConditionTrue(testCase.ComparisonOperator, testCase.LeftOperand, testCase.RightOperand);
            }
            catch (Exception exp)
            {
                exception = exp;
            }
            finally
            {
                // Placed in finally so the check runs whether or not the call threw; a normal
                // return fails it.
                Assert.NotNull(exception);
            }
        }
    }

}
