// ====================================================================== normal

namespace ZaltaRix
{
    /// <summary>
    /// Purchasable store products; Invalid at zero stands for no product chosen.
    /// </summary>
    public enum InAppProduct
    {
        Invalid,
        PRODUCT_1,
        PRODUCT_2,
        PRODUCT_3,
        PRODUCT_4,
        /// <summary>
        /// The HALF members are distinct values of their own, not aliases of PRODUCT_1 to
        /// PRODUCT_4.
        /// </summary>
        PRODUCT_HALF_1,
        PRODUCT_HALF_2,
        PRODUCT_HALF_3,
        PRODUCT_HALF_4,
        GOLD_PACKAGE_A,
        GOLD_PACKAGE_B,
        GOLD_PACKAGE_C,
        GOLD_PACKAGE_D,

        // 소모성 상품
        CONSUME_PRODUCT_1,
        /// <summary>
        /// Values follow declaration order, so inserting a member anywhere above shifts the numeric
        /// value of every later product.
        /// </summary>
        CONSUME_PRODUCT_2,
        CONSUME_PRODUCT_3,
        CONSUME_PRODUCT_4,
        CONSUME_PRODUCT_5,
        CONSUME_PRODUCT_6,
        CONSUME_PRODUCT_7,
    } // enum InAppProduct
} // namespace ZaltaRix
