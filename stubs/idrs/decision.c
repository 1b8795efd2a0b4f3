/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: the advanced decision.
 * One made with a scoring rule (the wrapper's callback) answers with it; one made without computes
 * the default score (decision.h).
 */
#include "idrs.h"
#include "decision.h"

unsigned int idrs_decision_score(const advanced_decision *d, unsigned int ocr_engine_total_score,
                                 unsigned char ocr_score, unsigned char lexicon_score, unsigned char typographic_score)
{
    if (d->compute_score)
        return d->compute_score(ocr_engine_total_score, ocr_score, lexicon_score, typographic_score);
    return ocr_engine_total_score + ocr_score + lexicon_score + typographic_score;
}

EXPORT advanced_decision *CAdvancedDecision_Create(compute_score_fn fn, idrs_exception *ex)
{
    (void)ex;
    advanced_decision *d = malloc(sizeof(advanced_decision));
    d->compute_score = fn;
    return d;
}

EXPORT void CAdvancedDecision_Destroy(advanced_decision *d, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, );
    free(d);
}

EXPORT unsigned int CAdvancedDecision_ComputeScore(advanced_decision *d, unsigned int ocr_engine_total_score,
                                                   unsigned char ocr_score, unsigned char lexicon_score,
                                                   unsigned char typographic_score, idrs_exception *ex)
{
    IDRS_CHECK(d == NULL, ex, 0);
    return idrs_decision_score(d, ocr_engine_total_score, ocr_score, lexicon_score, typographic_score);
}
