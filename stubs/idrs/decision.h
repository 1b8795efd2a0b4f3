/*
 * Stand-in for the native engine (see idrs.h), which can't be had here: the advanced decision,
 * so that the fast-reader stand-in can ask it for a score.
 */
#ifndef IDRS_DECISION_H
#define IDRS_DECISION_H

/* The scoring rule that the wrapper hands over (NULL: the default score). */
typedef unsigned int (*compute_score_fn)(unsigned int ocr_engine_total_score, unsigned char ocr_score,
                                         unsigned char lexicon_score, unsigned char typographic_score);

typedef struct
{
    compute_score_fn compute_score;
} advanced_decision;

/* The decision's score: its scoring rule's answer, or without one the default score, the engine's
 * total score plus the OCR, lexicon and typographic scores. */
unsigned int idrs_decision_score(const advanced_decision *d, unsigned int ocr_engine_total_score,
                                 unsigned char ocr_score, unsigned char lexicon_score, unsigned char typographic_score);

#endif
