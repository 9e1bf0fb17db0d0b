/*
 * Checks LinearWeightComparator through two xUnit theories, each building a fresh comparator
 * directly with no call logger around it. One feeds operator and operand rows and requires the
 * boolean result to match the expected output; the other feeds rows meant for other value types
 * and requires the call to fail.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;
using Eldeza.ValueObjectsComparison.Comparators;
using MathsHelper.Units.Mass;
using MathsHelper.Units.Prefixes;
using Xunit;

namespace Eldeza.ValueObjectsComparison.Comparators.Tests.Unit.Comparators
{
    public partial class LinearWeightComparatorTests
    {
        /// <summary>
        /// DisableDiscoveryEnumeration stops xUnit from enumerating the case rows at discovery, so
        /// they are produced only when the theory runs.
        /// </summary>
        [Theory]
        [MemberData(nameof(LinearWeightTestCase.GetTestCases), DisableDiscoveryEnumeration = true, MemberType = typeof(LinearWeightTestCase))]
        public void IsConditionTrue_ReturnsExpectedValue(LinearWeightTestCase testCase)
        {
            //Arrange
            var sut = new LinearWeightComparator();

            //Act
            var actual = sut.IsConditionTrue(testCase.ComparisonOperator, testCase.LeftOperand, testCase.RightOperand);

            //Assert
            Assert.Equal(testCase.ExpectedOutput, actual);
        }

        [Theory]
        [MemberData(nameof(LinearWeightTestCase.GetAnyTestCaseOtherThanLinearWeight), DisableDiscoveryEnumeration = true, MemberType = typeof(LinearWeightTestCase))]
        public void IsConditionTrue_ComparisonNotForLinearWeight_ThrowsException(LinearWeightTestCase testCase)
        {
            //Arrange
            var sut = new LinearWeightComparator();

            //Act, Assert
            Exception? exception = null;
            try
            {
                // The return value is discarded; only whether the call throws matters here.
                sut.IsConditionTrue(testCase.ComparisonOperator, testCase.LeftOperand, testCase.RightOperand);
            }
            catch (Exception exp)
            {
                exception = exp;
            }
            finally
            {
                // This runs after any catch, so a call that returns normally leaves exception null
                // and fails the test.
                Assert.NotNull(exception);
            }
        }
    }

}
